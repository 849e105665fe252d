/*
 * Holds one controller's names, limits and type, and turns them into two Lua lines: one building a
 * CONTROLLER object and one registering it in the CTR table under its own name.
 */
using System;
using System.Collections.Generic;
using Brimerel.QUASANIX.Common.DataStructs;
using Brimerel.QUASANIX.Common.Log;

namespace Brimerel.QUASANIX.Common.InstConfig
{
    /**************************************************************************
	 *
	 *  This class represents a Controller.
	 *
	 *************************************************************************/
    public class SController : SDevice
    {
        public string OutputName { get; set; }

        public string ReadBackName { get; set; }

        public DoubleValue Min { get; set; }

        public DoubleValue Max { get; set; }

        public HexValue Type { get; set; }

        public SReadback ReadbackDevice { get; set; }

        public SOutput OutputDevice { get; set; }

        /// <summary>
        /// Names start empty and numbers start at zero, so ProduceLuaCommands formats without
        /// nulls; ReadbackDevice and OutputDevice stay unset.
        /// </summary>
        public SController()
        {
            Name = "";
            OutputName = "";
            ReadBackName = "";
            Type = new HexValue(0);
            Min = new DoubleValue(0);
            Max = new DoubleValue(0);          
        }

        public override List<string> ProduceLuaCommands()
        {
            List<string> luaCommands = new List<string>();

            // Min and Max are inserted through their own string formatting, while Type is written
            // as its raw Value.
            luaCommands.Add(string.Format("{0} = CONTROLLER.New(\"{1}\", \"{2}\", \"{3}\",{4},{5},{6});",
                                          Name, Name, OutputName, ReadBackName, Min, Max, Type.Value));

            // Stores the new controller in CTR under its name; rawset writes the table entry
            // directly, without metamethods.
            luaCommands.Add(string.Format("rawset({0}, \"{1}\", {2})", "CTR", Name, Name));

            return luaCommands;
        }
    }
}
