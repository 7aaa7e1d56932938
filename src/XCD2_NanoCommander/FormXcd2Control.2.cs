using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using XCD2_NanoCommander.Forms;

namespace XCD2_NanoCommander
{
    public partial class FormXcd2Control : Form
    {
        /// <summary>
        /// Twenty ids in fixed order: nine gyro, nine accelerometer, one magnetometer, then the
        /// gyro type id last.
        /// </summary>
        private static UInt16[] GyroVars = {4379, 4380, 4381, 4382, 4383, 4384, 4385, 4386, 4387 //mems gyro
                                                , 4370, 4369, 4368, 4373, 4372, 4371, 4376, 4375, 4374 //mems accel
                                                , 4367 // mag
                                                , 4398 //type
                                            }; 

        public enum CamType : byte
        {
            None = 0x00,
            QuarkCam = 0x01,
            ActiveCam = 0x02,
        };

        /// <summary>
        /// Byte-backed, so each sensor kind maps to one byte value; None is zero.
        /// </summary>
        public enum GyroType : byte
        {
            None = 0x00,
            Mpu6000 = 0x01,
            Adxrs453 = 0x02,
            Adxrs622 = 0x03,
            Max21000 = 0x04,
        };



        private static float[] GyroConfigValues = new float[19];

        /// <summary>
        /// Six consecutive ids from 0x1001, then 0x0018 last.
        /// </summary>
        private static UInt16[] EncoderBiQuadVars = { 0x1001, 0x1002, 0x1003, 0x1004, 0x1005, 0x1006, 0x0018 };


        private enum UpgardeState
        {
            UPGRADE_STATE_WAIT_FOR_RESPONCE = 0x00,
            UPGRADE_STATE_ERASE = 0x01,
            UPGRADE_STATE_PROGRAM = 0x02,
            UPGRADE_STATE_FAILED = 0x03,
            UPGRADE_STATE_SUCCED = 0x04
        };

    }
}
