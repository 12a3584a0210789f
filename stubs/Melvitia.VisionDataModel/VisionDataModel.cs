// Stand-in for Melvitia.VisionDataModel: the host's data of the device families (licence state) and the names of device kinds.
// A licence flag is false unless the caller sets it; nothing here grants one.
namespace Melvitia.VisionDataModel
{
    using System.Collections.Generic;

    public class VisionDataModel
    {
        #region Props

        public DeviceFamilyData CommeterData { get; } = new DeviceFamilyData();

        public DeviceFamilyData MSUnitData { get; } = new DeviceFamilyData();

        public DeviceFamilyData MultiloggerData { get; } = new DeviceFamilyData();

        public DeviceFamilyData RSLoggerData { get; } = new DeviceFamilyData();

        public DeviceFamilyData ULoggerData { get; } = new DeviceFamilyData();

        public DeviceTypesNames DeviceTypesNames { get; } = new DeviceTypesNames();

        #endregion
    }

    public class DeviceFamilyData
    {
        public bool IsFullLicence { get; set; }
    }

    public class DeviceTypesNames
    {
        #region Props

        public Dictionary<ushort, string> Names { get; } = new Dictionary<ushort, string>();

        #endregion

        #region Methods

        public string GetName(ushort kind)
        {
            string name;
            return this.Names.TryGetValue(kind, out name) ? name : kind.ToString();
        }

        #endregion
    }
}
