using System.Collections.Generic;
using SlimDX.Direct3D9;
using Dalverex.Rendering.Settings;

namespace Dalverex.Rendering
{
    public enum DeviceVersion
    {
        Direct3D9,
    }

    /// <summary>
    /// Holds the Direct3D 9 device that a GraphicsDeviceManager2 creates.
    /// </summary>
    public class Direct3D9Manager
    {
        public Device Device { get; set; }
    }

    public class AdapterInfo9
    {
        public int AdapterOrdinal { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The adapters of the Direct3D object, and the least settings a device search accepts.
    /// </summary>
    public static class Enumeration9
    {
        public static DeviceSettings MinimumSettings { get; set; }

        public static IEnumerable<AdapterInfo9> Adapters
        {
            get
            {
                GraphicsDeviceManager2.EnsureD3D9();
                foreach (AdapterInformation adapter in GraphicsDeviceManager2.Direct3D9Object.Adapters)
                    yield return new AdapterInfo9() { AdapterOrdinal = adapter.Adapter, Description = adapter.Details.Description };
            }
        }
    }
}
