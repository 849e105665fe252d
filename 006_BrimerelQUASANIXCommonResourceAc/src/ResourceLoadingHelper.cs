/*
 * Opens an embedded manifest resource stream by its exact name. When the assembly has no resource
 * by that name, it throws ApplicationException, and the message lists every resource name the
 * assembly does hold, each quoted on its own line.
 */
using System;
using System.IO;
using System.Reflection;
using System.Linq;

namespace Brimerel.QUASANIX.Common.ResourceAccess
{
    public static class ResourceLoadingHelper
    {
        public static Stream LoadResource(string name, Assembly assembly)
        {
            Stream backgroundStream = assembly.GetManifestResourceStream(name);

            if (backgroundStream == null)
            {

                String errStrng = String.Format("Cannot find the following resource \"{0}\" in assembly: <{1}>\nThe following were found:\n", name, assembly.FullName);

                String[] resourcenames = assembly.GetManifestResourceNames();

                errStrng = resourcenames.Aggregate(errStrng, (current, s) => current + String.Format("\"{0}\"\n", s));

                throw new ApplicationException(errStrng);
            }

            return backgroundStream;
        }
       
        public static Stream LoadResource(string name)
        {
            // Looks in the assembly of the method that called this overload, not in this helper's
            // assembly.
            return LoadResource(name, Assembly.GetCallingAssembly());
        }
    }
        
}
