/*
 * Plain data holders for instrument setup: Board describes one hardware board's names, base
 * address and signature, and InstComponent records a named component, its in-use flag and its
 * string settings.
 */
using System.Collections.Generic;
using Brimerel.QUASANIX.Common;
using Brimerel.QUASANIX.Common.Devices;
using Brimerel.QUASANIX.Common.DataStructs;

namespace Brimerel.QUASANIX.Common.InstConfig
{
    public class Board
    {
        /// <summary>
        /// Strings start empty and hex values start at zero, but BoardType is left unset.
        /// </summary>
        public Board()
        {
            Name = "";
            DispName = "";
            BoardTypeName = "";
            BaseAddress = new HexValue(0u);
            Signature = new HexValue(0u);
        }
        public string Name { get; set; }
        public string DispName { get; set; }
        public string BoardTypeName { get; set; }
        public HexValue BaseAddress { get; set; }
        public HexValue Signature { get; set; }
        public BoardType BoardType { get; set; }   
    }

    public class InstComponent
    {
        public string Name { get; set; }
        public bool IsInUse { get; set; }
        /// <summary>
        /// A field with no initializer, so it stays null until assigned.
        /// </summary>
        public Dictionary<string, string> ConfigurationItems;
    }
}
