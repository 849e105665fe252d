/*
 * Keeps the active errors and warnings in two two-level tables, keyed first by message source and
 * then by error code. Update routes each ErrorEventData by its recovered flag and severity text,
 * adding or overwriting active entries and removing recovered ones. The Clear overloads drop
 * everything or whole sources. The overrides report DataStoreChangeEventRequired false and
 * AlwaysUpdateDataStore true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brimerel.QUASANIX.Common.EvtData
{
    [DataContract]
    [Serializable]
    public class CurrentErrorsAndWarningsEventData : DataStoreEventData
    {
        public CurrentErrorsAndWarningsEventData()
        {
            Errors = new Dictionary<ErrorConsoleMsgSource, Dictionary<int, ErrorEventData>>();
            Warnings = new Dictionary<ErrorConsoleMsgSource, Dictionary<int, ErrorEventData>>();
        }

        public override bool DataStoreChangeEventRequired
        {
            get { return false; }
        }

        public override bool AlwaysUpdateDataStore
        {
            get { return true; }
        }

        /// <summary>
        /// Reports unequal for any input, including this same instance.
        /// </summary>
        public override bool IsDataEqual(Framework.Common.EventData data)
        {
            return false;
        }

        [DataMember]
        public Dictionary<ErrorConsoleMsgSource, Dictionary<int, ErrorEventData>> Errors { get; set; }

        [DataMember]
        public Dictionary<ErrorConsoleMsgSource, Dictionary<int, ErrorEventData>> Warnings { get; set; }

        public void Update(ErrorEventData ed)
        {
            if (ed.IsRecovered)
            {
                // Contains is an ordinal, case-sensitive substring test, so any severity without
                // "Error", such as "Warning", goes to Warnings.
                if (ed.Severity.Contains("Error"))
                {
                    Remove(Errors, ed);
                }
                else
                {
                    Remove(Warnings, ed);
                }
            }
            else
            {
                if (ed.Severity.Contains("Error"))
                {
                    Add(Errors, ed);
                }
                else
                {
                    Add(Warnings, ed);
                }
            }
        }

        public void Clear()
        {
            Errors.Clear();
            Warnings.Clear();
        }

        /// <summary>
        /// Removes whole source buckets from both tables; absent sources are ignored.
        /// </summary>
        public void Clear(params ErrorConsoleMsgSource[] src)
        {
            foreach (var s in src)
            {
                Errors.Remove(s);
                Warnings.Remove(s);
            }
        }

        private void Remove(Dictionary<ErrorConsoleMsgSource, Dictionary<int, ErrorEventData>> table, ErrorEventData ed)
        {
            if (table.ContainsKey(ed.ErrorDataSource))
            {
                // An unknown source or code is a no-op, and the inner table stays even when it
                // becomes empty.
                table[ed.ErrorDataSource].Remove(ed.ErrorCode);
            }
        }

        private void Add(Dictionary<ErrorConsoleMsgSource, Dictionary<int, ErrorEventData>> table, ErrorEventData ed)
        {
            if (!table.ContainsKey(ed.ErrorDataSource))
            {
                table[ed.ErrorDataSource] = new Dictionary<int, ErrorEventData>();
            }

            // Indexer assignment overwrites, so a repeated source and code pair keeps only the
            // latest event.
            table[ed.ErrorDataSource][ed.ErrorCode] = ed;
        }
    }
}
