/*
 * Defines the protocol's numbers: group bytes, the command bytes of each group, boot statuses and
 * result codes, plus a table of named commands with their parameter types. A CommGroupId value
 * becomes the second byte of a request packet and a command enum value the third; the typed
 * SendPacket overloads combine the two. ComTable is an instance field, so each Communication
 * object builds its own copy of the table.
 */
namespace XCD_Commander
{
    public partial class Communication
    {
        /// <summary>
        /// Describes one table command: its text name, a timeout value, its parameter count and one
        /// type code per parameter. In every ComTable entry nParams equals ParamType.Length, or is
        /// 0 where ParamType is null.
        /// </summary>
        public struct ComDesc
        {
            public string ComTxt;
            public int Timeout;
            public short nParams; // Number of parameters
            /// <summary>
            /// Type codes here lie in 0 to 3, the same range as the PT_I8..PT_F32 constants, so a
            /// zero-filled new byte[n] gives all n parameters code 0.
            /// </summary>
            public byte[] ParamType;

            public ComDesc(string aComTxt, int aTimeout, short anParams, byte[] aParamType)
            {
                this.ComTxt = aComTxt;
                this.Timeout = aTimeout;
                this.nParams = anParams;
                this.ParamType = aParamType;
            }
        }

        /// <summary>
        /// The explicit start at 0x01 makes the members 1 through 8 (GyroDebug = 8); unlike the
        /// other group enums there is no Nack/Ack pair at 0 and 1.
        /// </summary>
        public enum AppGrpCommand : byte
        {
           SetControlMode = 0x01,
           GyroCalibration,
           GetGyroType,
           CheckGyroType,
           IndexLimit,
           GyroDriftEnable,
           GyroDriftParam,
           GyroDebug
        }

        /// <summary>
        /// Values run 0 to 7 in declaration order, ending with CallBootLoader = 7.
        /// </summary>
        public enum BootGrpCommands : byte
        {
          Nack,
          Ack,
          Status,
          DataPacket,
          CallApplication,
          UpgradeFinished,
          ReadyForUpgrade,
          CallBootLoader       
        }

        /// <summary>
        /// StatusPass is 0; every other member is a nonzero status, up to
        /// StatusMemoryOperationInProgress = 7.
        /// </summary>
        public enum BootStatus : byte
        {
            StatusPass,
            StatusErrorUknownCmd,
            StatusErrorWP,
            StatusErrorErase,
            StatusErrorPageWrite,
            StatusErrorCS,
            StatusErrorAddrOutOfRange,
            StatusMemoryOperationInProgress
        }

        /// <summary>
        /// Implicit members count on from the last explicit value: Fov = 5 through SaveNuc = 16,
        /// Cvbs..Shutter = 0x21..0x24, LaserFreq = 0x31. No member has the value 3.
        /// </summary>
        public enum CameraGrpCommand : byte
        {
            Nack,
            Ack,
            WriteRegister = 1,
            ReadRegister,
            Ng60Angles = 4,
            Fov,
            SystemStatus,
            HotAreaColor,
            Nuc,
            Led,
            None1,
            VideoOrientation,
            None2,
            GetCamType,
            CheckCamType,
            Crosshair,
            SaveNuc,
            Osd = 0x20,
            Cvbs,
            Dnr,
            Aex,
            Shutter,
            LaserPower = 0x30,
            LaserFreq,
            Delay = 0x80
        }

        /// <summary>
        /// The group byte SetCommAddress sends; the reply is checked against the link group, so the
        /// UART destination is the link group's 0.
        /// </summary>
        public enum CommAddressDestination : byte
        {
            caUart = 0
        }

        /// <summary>
        /// The device code a camera bypass write answers with in its first data byte; it is the
        /// bus device byte the camera windows put in front of the bypass data.
        /// </summary>
        public enum CameraBypassDevices : byte
        {
            cbdDGC301 = 0x30
        }

        /// <summary>
        /// Failures are negative and success is positive, so a sign test separates them;
        /// crUnknownError sits at 0 between the two.
        /// </summary>
        public enum CommResult : int
        {
            crWriteDisabled = -5,
            crUnexpectedCommand = -4,
            crUnexpectedGroup = -3,
            crUnexpectedLength = -2,
            crTimeout = -1,
            crUnknownError = 0,
            crSuccessful = 1
        }

        /// <summary>
        /// Link = 0 through Vars = 6. These are the group bytes that CreateCommand places after the
        /// length byte, and replies echo them at index 1, which TestCommunication checks for Link.
        /// </summary>
        public enum CommGroupId : byte
        {
            Link,
            System,
            Boot,
            Application,
            Camera,
            Servo,
            Vars,
        }

        public enum ErrorOption : int
        {
            DisplayMessage,
            NoMessage
        }

        /// <summary>
        /// GetChannelIndex (7) is the probe that TestPort sends through TestCommunication; the
        /// reply carries the channel index in the byte after the command.
        /// </summary>
        public enum LinkGrpCommands : byte
        {
            Nack,
            Ack,
            Control,
            Crc32,
            SetAddress,
            SetAxis,
            Ping,
            GetChannelIndex,
            GetChannelType,
            BufferWrite,
            BufferRead
        }

        /// <summary>
        /// Members run 0 to 17 in order; PositionLoop jumps to 20, so 18 and 19 have no member.
        /// </summary>
        public enum ServoGrpCommand : byte
        {
            Nack,
            Ack,
            Move,
            Velocityloop,
            Openloop,
            SetPos,
            Setfreq,
            Enable,
            Disable,
            SetMode,
            Kill,
            SetFeedbackDir,
            SetOutputDir,
            Config,
            Ppi,
            SetPwm,
            SafetyInvert,
            SafetyDisable,
            PositionLoop = 20,
        }

        /// <summary>
        /// GetVersion is 10 and XmsProgramValidate restarts at 13, so 11 and 12 have no member; the
        /// rest continue in order to GetString = 27.
        /// </summary>
        public enum SysGrpCommands : byte
        {
            Nack,
            Ack,
            Home,
            Calibrate,
            Sleep,
            Idle,
            SwReset,
            SaveParams,
            GetGyroType,
            SetSerialNumber,
            GetVersion,
            XmsProgramValidate = 13,
            XmsProgramExecute,
            XmsProgramStop,
            XmsProgramDebug,
            XmsProgramResume,
            XmsProgramGetStack,
            FlashErase,
            FlashWrite,
            FlashRead,
            FlashValidate,
            GetAxisNum,
            XmsProgramWriteExt,
            XmsProgramReadExt,
            FaultStackRead,
            GetString
        }

        /// <summary>
        /// Three numbered blocks: 0 to 7 for monitoring and assignment, 0x20 to 0x23 for the scope
        /// commands, and 0x83 to 0x86 for the per-axis report and assign variants.
        /// </summary>
        public enum VarsGrpCommand : byte
        {
            Nack,
            Ack,
            Monitor,
            Report16,
            ReportFloat,
            Assign16,
            AssignFloat,
            MonitorStop,
            ScopeEnable = 0x20,
            ScopeDisable,
            ScopeConfig,
            ScopeActive,
            AxisReport16 = 0x83,
            AxisReportFloat,
            AxisAssign16,
            AxisAssignFloat
        }


        /// <summary>
        /// The "invalid" rows fill array positions between named commands, so the index of each
        /// named entry depends on every row above it. Most "invalid" rows have no parameters, but
        /// the first declares ten of type 3. Only save, restore, eraseflash, writeflash and resave
        /// carry a nonzero Timeout, 5000.
        /// </summary>
        public ComDesc[] ComTable = {
                       new ComDesc( "invalid",    0,	10, new byte[]{ 3,3,3,3,3,3,3,3,3,3 }),
                       new ComDesc( "move",       0,	1,  new byte[] { 3 }),
                       new ComDesc( "assignint16",    0,	20, new byte[]{ 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1}),
                       new ComDesc( "assign",     0,	14, new byte[]{ 1,3,1,3,1,3,1,3,1,3,1,3,1,3}),
                       new ComDesc( "home",       0,	 4, new byte[]{ 0,3,3,3}),
                       new ComDesc( "invalid",   0,  0, null),

                       new ComDesc( "velocityloop",0,	1, new byte[] { 3 } ),
                       new ComDesc( "openloop",    0,	1, new byte[] { 3 } ),
                       new ComDesc( "invalid",     0,  0, null),
                       new ComDesc( "invalid",     0,	0, null ),
                       new ComDesc( "nop",      0,	0, null ),

                       new ComDesc( "invalid",   0,  0, null),
                       new ComDesc( "invalid",   0,  0, null),
                       new ComDesc( "save",       5000, 	2, new byte[2]),
                       new ComDesc( "restore",    5000, 	2, new byte[2] ),
                       new ComDesc( "setserial",  0,	3, new byte[]{ 0,0, 2 }),

                       new ComDesc( "setaddress",    0,	3, new byte[3] ),
                       new ComDesc( "enable",     0,	0, null),
                       new ComDesc( "disable",    0,	0, null ),
                       new ComDesc( "invalid",    0,	0, null ),
                       new ComDesc( "monitor",    0,	3, new byte[]{ 0, 1, 3 } ),

                       new ComDesc( "monitoraddr",0,	3, new byte[]{ 0, 1, 3 } ),
                       new ComDesc( "pwmmode",    0,	3, new byte[3] ),
                       new ComDesc( "kill",       0,	0, null ),
                       new ComDesc( "invalid",    0,	0, null ),
                       new ComDesc( "reportint16",0,	20, new byte[]{ 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1}),
                       
                        new ComDesc( "report",  0,	10, new byte[]{ 1,1,1,1,1,1,1,1,1,1}),
                       new ComDesc( "invalid",    0,	0, null ),
                       new ComDesc( "invalid",    0,	0, null ),
                       new ComDesc( "invalid",    0,	0, null ),
                       new ComDesc( "feedbackdirection", 0,	1, new byte[1]),

                       new ComDesc( "outdirection", 0,	1, new byte[1]),

                       new ComDesc( "config",    0,	8, new byte[]{1,3,3,3,3,3,3,3 }),
                       new ComDesc( "ppi",       0,	3, new byte[] { 3, 3, 2}),
                       new ComDesc( "invalid",   0,	0, null ),
                       new ComDesc( "invalid",    0,	0, null ),

                       new ComDesc( "invalid",    0,	0, null ),

                       new ComDesc( "invalid",    0,	0, null ),
                       new ComDesc( "pwmdatum",   0,	3, new byte[]{3, 3, 3} ),
                       new ComDesc( "safetyinvert",    0,	3, new byte[3] ),
                       new ComDesc( "safetydisable",	0,	3, new byte[3] ),
                       new ComDesc( "invalid",	0,	0, null ),

                       new ComDesc( "writeprogram",   0,	0, null ),
                       new ComDesc( "readprogram",     0,	0, null ),
                       new ComDesc( "validateprogram",0,	0, null ),
                       new ComDesc( "executeprogram", 0,	0, null),
                       new ComDesc( "stopprogram",      0,	0, null ),

                       new ComDesc( "debugprogram",0,	1, new byte[1] ),
                       new ComDesc( "pauseprogram",      0,	0, null ),
                       new ComDesc( "resumeprogram",     0,	1, new byte[1] ),
                       new ComDesc( "getstack",          0,  1, new byte[1] ),
                       new ComDesc( "eraseflash",        5000,  3, new byte[3] ),

                       new ComDesc( "writeflash",   5000,	0, null ),
                       new ComDesc( "readflash",   0,	2, new byte[2] ),
                       new ComDesc( "validateflash",0,	1, new byte[1] ),
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "invalid",      0,	0, null) ,
                       new ComDesc( "resave",    5000,	2, new byte[2] )

                   };
        }
}
