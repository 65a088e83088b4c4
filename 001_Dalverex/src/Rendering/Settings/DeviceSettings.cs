using System;
using SlimDX.Direct3D9;

namespace Dalverex.Rendering.Settings
{
    /// <summary>
    /// What the game asks of the graphics device. The flat fields are the request and, after
    /// creation, what the device uses; Direct3D9 holds the creation parameters.
    /// </summary>
    public class DeviceSettings
    {
        public DeviceVersion DeviceVersion { get; set; }
        public int AdapterOrdinal { get; set; }
        public bool Multithreaded { get; set; }
        public bool Windowed { get; set; }
        public int BackBufferWidth { get; set; }
        public int BackBufferHeight { get; set; }
        public int BackBufferCount { get; set; }
        public Format BackBufferFormat { get; set; }
        public Format DepthStencilFormat { get; set; }
        public PresentFlags PresentFlags { get; set; }
        public DeviceType DeviceType { get; set; }
        public MultisampleType MultisampleType { get; set; }
        public int MultisampleQuality { get; set; }
        public int RefreshRate { get; set; }
        public Direct3D9Settings Direct3D9 { get; set; }

        public DeviceSettings()
        {
            DeviceType = DeviceType.Hardware;
            BackBufferCount = 1;
        }

        /// <summary>
        /// The device that the game draws with.
        /// </summary>
        public static Device CurrentDevice
        {
            get { return Game.Core.GraphicsDeviceManager.Direct3D9.Device; }
        }

        public DeviceSettings Clone()
        {
            var clone = (DeviceSettings)MemberwiseClone();
            if (Direct3D9 != null)
                clone.Direct3D9 = Direct3D9.Clone();
            return clone;
        }

        /// <summary>
        /// Builds the creation parameters for the request on its adapter: the adapter's display
        /// format, hardware vertex processing where the device type can do it, and a back buffer
        /// of the display format where the request leaves it Unknown.
        /// </summary>
        public static DeviceSettings FindValidSettings(DeviceSettings settings)
        {
            GraphicsDeviceManager2.EnsureD3D9();
            var direct3D = GraphicsDeviceManager2.Direct3D9Object;
            var adapterFormat = direct3D.GetAdapterDisplayMode(settings.AdapterOrdinal).Format;
            var backBufferFormat = settings.BackBufferFormat == Format.Unknown ? adapterFormat : settings.BackBufferFormat;
            if (!direct3D.CheckDeviceType(settings.AdapterOrdinal, settings.DeviceType, adapterFormat, backBufferFormat, settings.Windowed))
                throw new DalverexException("The graphics adapter cannot create the requested device.");

            var flags = settings.DeviceType == DeviceType.Hardware ? CreateFlags.HardwareVertexProcessing : CreateFlags.SoftwareVertexProcessing;
            if (settings.Multithreaded)
                flags |= CreateFlags.Multithreaded;

            var valid = settings.Clone();
            valid.BackBufferFormat = backBufferFormat;
            valid.Direct3D9 = new Direct3D9Settings()
            {
                AdapterOrdinal = settings.AdapterOrdinal,
                DeviceType = settings.DeviceType,
                AdapterFormat = adapterFormat,
                CreationFlags = flags,
                PresentParameters = new PresentParameters()
                {
                    BackBufferWidth = settings.BackBufferWidth,
                    BackBufferHeight = settings.BackBufferHeight,
                    BackBufferFormat = backBufferFormat,
                    BackBufferCount = settings.BackBufferCount,
                    Multisample = settings.MultisampleType,
                    MultisampleQuality = settings.MultisampleQuality,
                    Windowed = settings.Windowed,
                    EnableAutoDepthStencil = settings.DepthStencilFormat != Format.Unknown,
                    AutoDepthStencilFormat = settings.DepthStencilFormat,
                    PresentFlags = settings.PresentFlags,
                    FullScreenRefreshRateInHertz = settings.Windowed ? 0 : settings.RefreshRate,
                }
            };
            return valid;
        }
    }

    /// <summary>
    /// The parameters a Direct3D 9 device is created with.
    /// </summary>
    public class Direct3D9Settings
    {
        public int AdapterOrdinal { get; set; }
        public DeviceType DeviceType { get; set; }
        public Format AdapterFormat { get; set; }
        public CreateFlags CreationFlags { get; set; }
        public PresentParameters PresentParameters { get; set; }

        public Direct3D9Settings Clone()
        {
            var clone = (Direct3D9Settings)MemberwiseClone();
            clone.PresentParameters = PresentParameters.Clone();
            return clone;
        }
    }
}
