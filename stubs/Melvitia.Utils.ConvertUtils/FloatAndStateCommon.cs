// Stand-in for Melvitia.Utils.ConvertUtils: a measured value with the state the logger gave it.
namespace Melvitia.Utils.ConvertUtils
{
    public enum FloatStateEnum
    {
        FS_Good = 0,
        NORMAL_01 = FS_Good,
        OK = FS_Good,
        Founded
    }

    public class FloatAndStateCommon
    {
        #region Props

        public float Value { get; private set; }

        public FloatStateEnum State { get; private set; }

        #endregion

        #region Constructor

        public FloatAndStateCommon(float value, FloatStateEnum state)
        {
            this.Value = value;
            this.State = state;
        }

        #endregion
    }
}
