// Stand-in for 3ds Max's ManagedServices.CuiUpdater (not the host itself): the host's UI colours.
using System.Drawing;

namespace ManagedServices
{
    public class CuiUpdater
    {
        static readonly CuiUpdater instance = new CuiUpdater();

        public static CuiUpdater GetInstance() => instance;

        public Color GetControlColor() => SystemColors.Control;
    }
}
