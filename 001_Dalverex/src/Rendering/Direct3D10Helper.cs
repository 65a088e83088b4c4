/*
 * Plain data holders for Direct3D 10 setup, built on SlimDX DXGI and Direct3D10 types: an output
 * with its display modes, an adapter and driver pair, and a settings combination; none contain
 * logic.
 */
using System.Collections.Generic;
using Dalverex.Rendering.Settings;
using SlimDX.DXGI;
using SlimDX.Direct3D10;


namespace Dalverex.Rendering
{
    class OutputInfo10
    {
        public int OutputOrdinal { get; set; }

        public Output Output { get; set; }

        public OutputDescription OutputDescription { get; set; }

        public List<ModeDescription> DisplayModes { get; private set; }

        public OutputInfo10()
        {
            // DisplayModes has a private setter and is created here, so it is never null; modes
            // are added to this list rather than replacing it.
            DisplayModes = new List<ModeDescription>();
        }
    }


    class DeviceInfo10
    {
        public int AdapterOrdinal { get; set; }

        public DriverType DriverType { get; set; }

        public DeviceInfo10()
        { }
    }
 

    class SettingsCombo10
    {
        public int AdapterOrdinal { get; set; }

        public DriverType DriverType { get; set; }

        public Format BackBufferFormat { get; set; }

        public bool IsWindowed { get; set; }

        public int OutputOrdinal { get; set; }

        public List<int> MultisampleCounts { get; private set; }

        public List<int> MultisampleQualities { get; private set; }

        /// <summary>
        /// OutputInfo and OutputOrdinal are set independently; nothing in this class keeps them
        /// consistent.
        /// </summary>
        public OutputInfo10 OutputInfo { get; set; }

        public SettingsCombo10()
        {
            // Both multisample lists start empty and, with private setters, can only be filled,
            // never reassigned.
            MultisampleCounts = new List<int>();
            MultisampleQualities = new List<int>();
        }
    }
}
