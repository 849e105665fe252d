/*
 * Keeps a Windows Task Scheduler task, Brimerel\SelfCheck, that runs
 * Brimerel.QUASANIX.SelfCheck.exe from this assembly's folder under the SYSTEM account.
 * Registration first deletes the task and then rebuilds it from the self-check options in SysInfo.
 * Each configured day becomes one weekly trigger. The start time is the configured time minus the
 * user-input and instrument-busy waits, and when that falls before midnight the trigger moves to
 * the previous day. Both steps log exceptions and swallow them, so callers never see a failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32.TaskScheduler;
using Brimerel.QUASANIX.Common.Config;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Common.SelfCheck
{
    /// <summary>
    /// Class to create Windows Scheduler for run Self Check process
    /// </summary>
    public class ScheduleSelfCheck
    {
        /// <summary>
        /// One path, relative to the scheduler's root folder, used both to register and to delete
        /// the task.
        /// </summary>
        private static string TaskSchedulerLibraryPath = @"Brimerel\SelfCheck";
        private static string TaskUserAccount = "SYSTEM";

        /// <summary>
        /// Register Windows Scheduler for run Self Check process
        /// </summary>
        public static void RegisterSelfCheckTask()
        {
            // Delete runs before create. A delete error is logged and does not stop the create
            // step.
            DeleteTask();
            CreateTask();
        }

        /// <summary>
        /// Create Windows Scheduler for run Self Check process
        /// </summary>
        private static void CreateTask()
        {
            try
            {
                // The executable is expected in the same folder as the running assembly.
                string selfCheckExePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Brimerel.QUASANIX.SelfCheck.exe";
                var ts = new TaskService();
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = "Run calibration self-check";

                SysInfoSelfCheckOptions options = SysInfo.Instance.Data.Configuration.SystemSelfCheck;
                // This comma-separated day list drives the triggers. A null value makes Split
                // throw, which the outer catch logs, and then no task is registered.
                var receivedParameters = options.SelfCheckDay;
                // Each comma-separated entry becomes its own weekly trigger; entries are trimmed, so
                // "Monday, Friday" gives Monday and Friday.
                List<string> checkDays = receivedParameters.Split(',').Select(d => d.Trim()).ToList();
                // Midnight is the fallback used when reading SelfCheckTimeSpan throws.
                var checkTime = new TimeSpan(0, 0, 0);
                try
                {
                    checkTime = options.SelfCheckTimeSpan;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Failed to parse self-check time: " + ex.Message);
                }
                // TimeSpan(0, minutes, seconds) pulls the start earlier by both waits. For
                // example, 02:00 with 10 minutes and 30 seconds gives 01:49:30, while 00:05 with
                // 10 minutes and 0 seconds gives minus five minutes.
                var actualCheckTime = checkTime - new TimeSpan(0, options.UserInputWaitTimeMinutes, options.InstrumentBusyWaitTimeSeconds);

                foreach (var day in checkDays)
                {
                    // A negative start means the run belongs to the day before. For example,
                    // Monday at minus five minutes becomes Sunday, and StartBoundary, today plus
                    // the negative offset, falls at 23:55. "Daily" stays daily.
                    var configuredSelfCheckDay = actualCheckTime < new TimeSpan(0, 0, 0) ? GetDayBefore(day) : GetWeekDay(day);
                    // WeeksInterval 1 repeats every week. StartBoundary supplies the time of day
                    // and the first possible date.
                    WeeklyTrigger wt = new WeeklyTrigger
                    {
                        DaysOfWeek = ConvertToSchedulerDay(configuredSelfCheckDay),
                        WeeksInterval = 1,
                        StartBoundary = DateTime.Today + actualCheckTime
                    };
                    td.Triggers.Add(wt);
                    // The time is shown in 12-hour form with AM or PM.
                    Log.Logger.LogInfo($"{SysInfo.Instance.SelfCheckName} task registered: {wt.StartBoundary:hh:mm tt} " +
                        $"every {wt.DaysOfWeek} of every week");
                }

                // The task cannot be started on demand, keeps running on battery and after idle
                // ends, is hidden, and skips a new start while one is still running. A zero
                // ExecutionTimeLimit means no time limit.
                td.Settings.AllowDemandStart = false;
                td.Settings.StopIfGoingOnBatteries = false;
                td.Settings.AllowHardTerminate = true;
                td.Settings.Hidden = true;
                td.Settings.MultipleInstances = TaskInstancesPolicy.IgnoreNew;
                td.Settings.ExecutionTimeLimit = TimeSpan.Zero;
                td.Settings.DisallowStartIfOnBatteries = false;
                td.Settings.IdleSettings.StopOnIdleEnd = false;
                td.Settings.Compatibility = TaskCompatibility.V2_3;
                td.Actions.Add(new ExecAction(selfCheckExePath, null, null));

                // CreateOrUpdate overwrites any task at this path. S4U logon as SYSTEM needs no
                // password.
                ts.RootFolder.RegisterTaskDefinition(
                                TaskSchedulerLibraryPath,
                                td, TaskCreation.CreateOrUpdate,
                                TaskUserAccount,
                                null,
                                TaskLogonType.S4U, null);
            }
            catch (System.Exception ex)
            {
                // Any failure to build or register the task is only logged.
                Logger.LogError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Delete Windows Scheduler for run Self Check process
        /// </summary>
        private static void DeleteTask()
        {
            try
            {
                var taskService = new TaskService();
                // false asks the library not to throw when no task exists at the path.
                taskService.RootFolder.DeleteTask(TaskSchedulerLibraryPath, false);
                Logger.LogInfo("Self Check task removed");
            }
            catch (System.Exception ex)
            {
                Logger.LogError(ex, ex.Message);
            }
        }

        /// <summary>
        /// Convert into Windows Task Scheduler format.
        /// </summary>
        /// <param name="configuredSelfCheckDay">the self-check date.</param>
        /// <returns>DaysOfTheWeek.</returns>
        private static DaysOfTheWeek ConvertToSchedulerDay(WeekDay configuredSelfCheckDay)
        {
            // Daily sets all seven day flags on one trigger. Any other value becomes Sunday.
            return configuredSelfCheckDay switch
            {
                WeekDay.Sunday => DaysOfTheWeek.Sunday,
                WeekDay.Monday => DaysOfTheWeek.Monday,
                WeekDay.Tuesday => DaysOfTheWeek.Tuesday,
                WeekDay.Wednesday => DaysOfTheWeek.Wednesday,
                WeekDay.Thursday => DaysOfTheWeek.Thursday,
                WeekDay.Friday => DaysOfTheWeek.Friday,
                WeekDay.Saturday => DaysOfTheWeek.Saturday,
                WeekDay.Daily => DaysOfTheWeek.Monday
                                | DaysOfTheWeek.Tuesday
                                | DaysOfTheWeek.Wednesday
                                | DaysOfTheWeek.Thursday
                                | DaysOfTheWeek.Friday
                                | DaysOfTheWeek.Saturday
                                | DaysOfTheWeek.Sunday,
                _ => DaysOfTheWeek.Sunday,
            };
        }

        /// <summary>
        /// Gets the week day enum object for the given week day name.
        /// </summary>
        /// <param name="selectedWeekDay">The week day string.</param>
        /// <returns>The week day enum object.</returns>
        private static WeekDay GetWeekDay(string selectedWeekDay)
        {
            // Matching is exact and case-sensitive, so an unknown or lowercase name such as
            // "monday" becomes Sunday.
            return selectedWeekDay switch
            {
                "Sunday" => WeekDay.Sunday,
                "Monday" => WeekDay.Monday,
                "Tuesday" => WeekDay.Tuesday,
                "Wednesday" => WeekDay.Wednesday,
                "Thursday" => WeekDay.Thursday,
                "Friday" => WeekDay.Friday,
                "Saturday" => WeekDay.Saturday,
                "Daily" => WeekDay.Daily,
                _ => WeekDay.Sunday,
            };
        }

        /// <summary>
        /// Gets the week day enum object for the day before the given week day name.
        /// </summary>
        /// <param name="day">The week day string.</param>
        /// <returns>The week day enum object.</returns>
        private static WeekDay GetDayBefore(string day)
        {
            // Each day maps to the one before it, with Sunday wrapping to Saturday. Unknown names
            // give Saturday, the day before the Sunday that GetWeekDay uses for them.
            return day switch
            {
                "Sunday" => WeekDay.Saturday,
                "Monday" => WeekDay.Sunday,
                "Tuesday" => WeekDay.Monday,
                "Wednesday" => WeekDay.Tuesday,
                "Thursday" => WeekDay.Wednesday,
                "Friday" => WeekDay.Thursday,
                "Saturday" => WeekDay.Friday,
                "Daily" => WeekDay.Daily,
                _ => WeekDay.Saturday,
            };
        }

        /// <summary>
        /// Deregister Windows Scheduler for run Self Check process
        /// </summary>
        public static void DeregisterSelfCheckTask()
        {
            // Removes the task only; errors are logged by DeleteTask.
            DeleteTask();
        }
    }
}
