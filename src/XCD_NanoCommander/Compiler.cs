/*
 * Turns a motion script into a loadable byte image using a single-pass recursive-descent parser.
 * Compile resets the shared static state, and Compile1 walks the statements while the read
 * position cP and the line counter cS move through Prog. The statement and expression routines
 * append stack-machine opcodes to Code, floats to Const, and label addresses to Labels and Jumps.
 * Compile then lays out code, jump table, constants and the ASCII source after a 32-byte header
 * and stamps an Adler-32 checksum in front. Names resolve through the run-time lists that
 * BuildVarList must fill before the first Compile, and each variable's tag bits decide both its
 * write checks and the opcode family and operand width emitted for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace XCD_NanoCommander
{
    /// <summary>
    /// Every member is static, so a compile works on class-wide fields; ForLoop briefly points Code
    /// at a scratch list, and any routine that appends bytes writes into whichever list Code holds
    /// at that moment.
    /// </summary>
    static class Compiler
    {
        #region Tags
        /// <summary>
        /// Bit flags OR-ed into each variable's tag. Assignment and Term test them in a fixed
        /// order: VT_SYSTEM selects the one-byte Push/Pop/Set family, VT_USER and VT_USER_EXT
        /// select the user-variable opcodes, and VT_EXT_VAR selects the two-byte id form.
        /// VT_READONLY blocks plain assignment and VT_SET allows the set statement.
        /// </summary>
        public const ushort VT_NONE = 0;
        /// <summary>
        /// BuildVarList ORs this into every built-in entry, which is why it never appears in
        /// VarsTag itself.
        /// </summary>
        public const ushort VT_SYSTEM = 1;
        public const ushort VT_USER = 2;
        /// <summary>
        /// Adds 4 to the base opcode of its family, so PushVar 140 becomes PushFlag 144; VT_AXIS
        /// can add 1 on top of that.
        /// </summary>
        public const ushort VT_FLAG = 0x4;
        /// <summary>
        /// Tag given to names declared with 'var'. Compile strips trailing entries whose tag equals
        /// exactly this value, and no built-in entry matches because all of them carry other bits
        /// as well.
        /// </summary>
        public const ushort VT_USER_EXT = 0x8;
        /// <summary>
        /// Several entries combine this with VT_SET, FPOS for example; then 'FPOS = 0' is rejected
        /// while 'set FPOS = 0' is accepted.
        /// </summary>
        public const ushort VT_READONLY = 0x10;
        public const ushort VT_SET = 0x20;
        public const ushort VT_FLASH = 0x40;
        public const ushort VT_POS = 0x100;
        /// <summary>
        /// Adds 2 to the base opcode. It is tested before VT_FLAG, so a tag carrying both bits gets
        /// +2 and not +4.
        /// </summary>
        public const ushort VT_INT16 = 0x200;
        /// <summary>
        /// Adds 1 to the chosen opcode to give the per-axis form, so PushVar 140 becomes PushAxVar
        /// 141 and PopExtVar 170 becomes PopAxExtVar 171.
        /// </summary>
        public const ushort VT_AXIS = 0x400;
        /// <summary>
        /// For system variables, DIO and AIO replace the base opcode with PushIo/PopIo or
        /// PushAna/PopAna; the set statement always starts from SetVar whatever these bits say.
        /// </summary>
        public const ushort VT_DIO = 0x1000;
        public const ushort VT_AIO = 0x2000;
        /// <summary>
        /// Marks variables reached by a 16-bit id; Assignment and Term write that id as two operand
        /// bytes, high byte first.
        /// </summary>
        public const ushort VT_EXT_VAR = 0x4000;
        
        /// <summary>
        /// Bit masks paired with their bit positions. Each mask equals 1 shifted left by its _BIT
        /// value (1 &lt;&lt; 14 = 0x4000, 1 &lt;&lt; 15 = 0x8000), so a change to one member of a
        /// pair has to be made to the other as well.
        /// </summary>
        public const int BRGCNTR_MST = 1;
        public const int BRGCNTR_MST_BIT = 0;
        public const int BRGCNTR_ST = (1 << 14);
        public const int BRGCNTR_ST_BIT = 14;
        public const int BRGCNTR_UNLOCK = (1 << 15);
        public const int BRGCNTR_UNLOCK_BIT = 15;

        /// <summary>
        /// Number of receive and transmit byte registers that InitCommSpiVarsArray appends after
        /// the eight SPI control registers, giving SPIRX00..SPIRX63 and SPITX00..SPITX63.
        /// </summary>
        public const int CommSpiBufferSize = 64;
        public const int SPICNTR_POL_BIT        = 1;
        public const int SPICNTR_POL            = 0x2;
        public const int SPICNTR_PHA_BIT        = 2;
        public const int SPICNTR_PHA            = 0x4;
        /// <summary>
        /// A three-bit field at bits 3 to 5: 0x7 &lt;&lt; 3 = 0x38, directly above PHA at bit 2.
        /// </summary>
        public const int SPICNTR_CLK_BIT        = 3;
        public const int SPICNTR_CLK            = 0x7 << SPICNTR_CLK_BIT;



        /// <summary>
        /// Same role as CommSpiBufferSize for the I2C bus: 64 names each of I2CRXnn and I2CTXnn.
        /// </summary>
        public const int CommI2cBufferSize = 64;
        public const int I2CCNTR_AAM_BIT = 1;
        public const int I2CCNTR_AAM                = 0x2;
        public const int I2CCNTR_CLK_BIT        = 2;
        /// <summary>
        /// A three-bit field at bits 2 to 4: 0x7 &lt;&lt; 2 = 0x1C, directly above AAM at bit 1.
        /// </summary>
        public const int I2CCNTR_CLK            = 0x7 << I2CCNTR_CLK_BIT;

        /// <summary>
        /// Same role for the UART: 64 names each of UARTRXnn and UARTTXnn.
        /// </summary>
        public const int CommUartBufferSize = 64;
        public const int UARTCNTR_CLK_BIT       = 1;
        /// <summary>
        /// A four-bit field at bits 1 to 4: 0xF &lt;&lt; 1 = 0x1E, ending just below DW9 at bit 5.
        /// </summary>
        public const int UARTCNTR_CLK           = 0xF << UARTCNTR_CLK_BIT;
        public const int UARTCNTR_DW9_BIT = 5;
        public const int UARTCNTR_DW9        = 0x01 << UARTCNTR_DW9_BIT;
        public const int UARTCNTR_SBS_BIT = 6;
        public const int UARTCNTR_SBS        = 0x01 << UARTCNTR_SBS_BIT;
        public const int UARTCNTR_PT_BIT        = 7;
        /// <summary>
        /// A two-bit field at bits 7 and 8: 0x3 &lt;&lt; 7 = 0x180, directly above SBS at bit 6.
        /// </summary>
        public const int UARTCNTR_PT            = 0x3 << UARTCNTR_PT_BIT;


        #endregion

        #region Internal structures
        /// <summary>
        /// One row of ComTable. Command compiles exactly nArgs argument slots, fails when one of
        /// the first nMandatoryArgs is missing, and fills later missing slots with a NaN constant.
        /// </summary>
        public struct ComDe
        {
            /// <summary>
            /// Kept equal to the string at the same position in Commands, because lookups search
            /// Commands and then read ComTable at the index found.
            /// </summary>
            public string Name;
            /// <summary>
            /// Command emits the row's table index rather than this value, so sin, cos and tan,
            /// which all hold 19 here, go out as 19, 20 and 21.
            /// </summary>
            public short Id;            // command ID
            public short nArgs;     // length of command expression
            public short nMandatoryArgs;    // minimun nuber of arguments
            /// <summary>
            /// When true, Compile1 rejects the word as a statement, and Command ends the call with
            /// DiscardFunctionArgs instead of Pop.
            /// </summary>
            public bool Function;  // function falg

            /// <summary>
            /// Form used for statement-only commands; Function starts out false.
            /// </summary>
            public ComDe(string aName, short aId, short anArgs, short anMandatoryArgs)
            {
                Name = aName;
                Id = aId;
                nArgs = anArgs;
                nMandatoryArgs = anMandatoryArgs;
                Function = false;
            }

            public ComDe(string aName, short aId, short anArgs, short anMandatoryArgs, 
                bool aFunction)
            {
                Name = aName;
                Id = aId;
                nArgs = anArgs;
                nMandatoryArgs = anMandatoryArgs;
                Function = aFunction;
            }
        }

        /// <summary>
        /// Written into the header's thirteenth 16-bit field, which lands at byte 28 of the image.
        /// </summary>
        private const int CompilerVersion = 1;
        #endregion

        #region RunTimeVar

        /// <summary>
        /// Lists of every name a script may use, together with its id and tag. FindVar, GetVarTag
        /// and GetVarList read all three at the same index. They stay null until BuildVarList
        /// assigns them, and VarDeclare appends script-declared names to them during a compile.
        /// </summary>
        public static List<string> RunTimeVarNames = null;
        public static List<ushort> RunTimeVarsTag = null;
        public static List<ushort> RunTimeVarsIds = null;

        /* GetVarList option codes */
        public const int GVL_NONE   = 0x01;
        /// <summary>
        /// Option bits for BuildVarList and GetVarList. NONE adds a placeholder entry, USER adds
        /// V0..V19, SORT orders GetVarList's output by name, and NG58, GYRO and BRGE add those
        /// variable groups.
        /// </summary>
        public const int GVL_USER   = 0x02;
        /// <summary>
        /// Only GetVarList tests this bit as an option; BuildVarList reuses its numeric value
        /// elsewhere.
        /// </summary>
        public const int GVL_SORT   = 0x1000;
        public const int GVL_NG58   = 0x2000;
        public const int GVL_GYRO   = 0x4000;
        public const int GVL_BRGE   = 0x8000;
        #endregion

        #region Control words
        /// <summary>
        /// Control word ids equal IF_ID plus the word's index in ControlWords, so the order of
        /// these constants and of the array must match; 'while' at index 6, for example, gives
        /// 1006. Starting at 1000 keeps them clear of the command indices 0..31 that FindCom also
        /// returns.
        /// </summary>
        public const short IF_ID        = 1000;
        public const short ELSE_ID      = 1001;
        public const short END_ID       = 1002;
        public const short FOR_ID       = 1003;
        public const short TO_ID        = 1004;
        public const short STEP_ID      = 1005;
        public const short WHILE_ID     = 1006;
        public const short SET_ID       = 1007;
        public const short GOTO_ID      = 1008;
        public const short CALL_ID      = 1009;
        public const short RETURN_ID    = 1010;
        public const short VAR_ID       = 1011;

        /// <summary>
        /// Searched with Array.IndexOf, which compares strings by exact match, so 'IF' or 'If' is
        /// not a control word.
        /// </summary>
        public static string[] ControlWords =
        {
            "if",
            "else",
            "end",
            "for",
            "to",
            "step",
            "while",
            "set",
            "goto",
            "call",
            "return",
            "var"    //! dummy statement
        };
        #endregion

        #region enums
        /// <summary>
        /// Ids of the built-in servo variables. POS..QLPB1 run in the same order as varNames and
        /// VarsTag, because BuildVarList uses the array index as the id and CheckVarTag indexes
        /// VarsTag by id. nSystemVars therefore equals that entry count, and every such id fits the
        /// single operand byte of the system opcodes.
        /// </summary>
        public enum Vars : ushort
        {
            /// <summary>
            /// Same value that FindVar returns for an unknown name.
            /// </summary>
            Unknown = 0xFFFF,
            POS = 0, VEL, ACC, DEC, KDEC, TPOS, RPOS, RVEL, ENPOS, FPOS, FVEL, FACC, PE, KP, KV,
            KI, LI, BQA1, BQA2, BQB0, BQB1, BQB2, ENR, MFREQ, SPRD, DMODE, MFREQ1, PWMZERO,
            PWMMIN, PWMMAX, AIN0, AIN1, AIN2, AIN3, AOUT0, AOUTSC0, AOUT1, AOUTSC1, TIME,
            DOL, DZMIN, DZMAX, ZFF, FRP, FRN, DOUT, SCO, SLP, SLN, PEL, TEL, MTL, POSI, DOFFS,
            PPW, AIN4, AIN5, AIN6, AIN7, AIN8, AIN9, AIN10, AIN11, MCF_SF, PKI, PLI, MCF_FF,
            BQ2A1, BQ2A2, BQ2B0, BQ2B1, BQ2B2, XAXIS, IO_0, IO_1, IO_2, IO_3, IO_4, IO_5,
            IO_6, IO_7, IO_8, IO_9, IO_10, IO_11, IO_12, IO_13, IO_14, IO_15, 
            S_QUEUE, S_MOVE, S_BUSY, S_IND, S_HOME, S_INPOS, POSOFFS, DCG, 
            DCFA1, DCFA2, DCFB0, DCFB1, DCFB2,
            MCF_TS, MCF_AT, MCF_TT, MCF_PL, MCF_TD, MTTMP, MCF_DB, MCF_DT, MFREQOFFS, MFREQHYST,
            BLOUT, JERK, SSTAT, MTNPHS, VELINT, SERVOTICK,
            FPOS0, FPOS1, FPOS2, FPOS3, FVEL0, FVEL1, FVEL2, FVEL3, FACC0, FACC1, FACC2, FACC3,
            GEAR0, GEAR1, GEAR2,GEAR3, PMAP, VMAP, AMAP, OFFS0, OFFS1, OFFS2, OFFS3, ENPRD, KPN,
            KP2, KP2N, KP3, KP3N, KPL, KPLN, KVL, KPR0, KPR1, KPR2, KPR3, KV2, KI2, LI2,
            PLPRD, BQDF1, BQDF2, BQDF3, BACONFIG, BAPRESS, BATEMP, KIB, KI2B, VELFIL, DCGKI,
            DCGKB, DCGLI, DCGIN, QGYROA1, QGYROB0, QGYROB1, QENCA1, QENCB0, QENCB1, QLPA1,
            QLPB0, QLPB1,
            nSystemVars, 
            
            /// <summary>
            /// Members from Status onward have fixed ids above nSystemVars, and none of them gets a
            /// name in the lists BuildVarList builds, so a script cannot refer to them by name.
            /// </summary>
            Status = 900,
            ProgStatus, SafetyDisable, SafetyInvert, SafetyStatus, IoDirection, HoldBlackout, 
            PwmLimit, NAxes, PwmBBM, FaultMask, TemperatureWarnThreshold, 
            TemperatureFaultThreshold, TemperatureWarning, TemperatureAxisWarning,
            
            Shutter1Ctrl = 920, Shutter1State, Shutter1Result, Shutter1TsPos, Shutter1LsLevel,
            Shutter2Ctrl = 930, Shutter2State, Shutter2Result, Shutter2TsPos, Shutter2LsLevel,
            
            ProgSum = 950, 
            ProgLength,

            LastError = 960, 
            Axis = 980, 
            nAxes, 
            
            UartAddr = 990, 
            I2cAddr,
            PwrSavEn = 994, 
            
            /// <summary>
            /// V0..V19 have ids 1000..1019, and their opcodes carry the offset 0..19 from UserVars.
            /// Names declared with 'var' take ids from UserVarsExt, 0x700..0x7FF, with offsets
            /// 0..255. nUserVars and nUserVarsExt are counts that share the enum, so AfterTheLast
            /// evaluates to 257.
            /// </summary>
            UserVars = 1000, nUserVars = 20, 
            UserVarsExt = 0x700, nUserVarsExt = 256,
            AfterTheLast = nUserVarsExt + 1
        }

        /// <summary>
        /// Each group's ids start at GroupId and count up in declaration order; the first member
        /// reuses GroupId's value.
        /// </summary>
        public enum nG58Vars : ushort
        {
            GroupId = 0x1000,
            OPMODE = GroupId, POSBQEN, POSBQA1, POSBQA2, POSBQB0, POSBQB1, POSBQB2,
        }

        /// <summary>
        /// Gyro ids from 0x1100. BuildVarList assigns GTMP + index to the entries of GyroNames,
        /// so the order of that name list decides the id each name gets.
        /// </summary>
        public enum GyroVars : ushort
        {
            GroupId = 0x1100,
            GTMP = GroupId, GRAWX, GRAWy, GRAWZ, GTDFTX,GTDFTY,GTDFTZ, GAVERX, GAVERY, GAVERZ,
            GVELX, GVELY, GVELZ, GVELT, GVELP, GTDFTEN, GTDFTXC0, GTDFTXC1,GTDFTXC2, GTDFTYC0, 
            GTDFTYC1, GTDFTYC2, GTDFTZC0, GTDFTZC1, GTDFTZC2, GAVEREN, GAVERTIME, GOR00, GOR01,
            GOR02, GOR10, GOR11, GOR12, GOR20, GOR21, GOR22, GEDFTEN, GEDFTX, GEDFTY, GEDFTZ,
            GIDFTX, GIDFTY, GIDFTZ, GACCELX, GACCELY, GACCELZ, GTEAVR, GALPHAX, GALPHAACC,
            GBETAACC, GDRIGAIN, GDRIPOS
        }

        /// <summary>
        /// SPI registers occupy 0x1300..0x1307. The 128 buffer slots added by InitCommSpiVarsArray
        /// continue from 0x1308 up to 0x1387, still below the I2C group at 0x1400.
        /// </summary>
        public enum CommSpiVars : ushort
        {
            GroupId = 0x1300,
            SPICNTR = GroupId, SPISTTS, SPIRXLEN, SPIRXCNT, SPITXLEN, SPITXCNT,
            SPIRESERVED0, SPIRESERVED1
        }

        /// <summary>
        /// The same layout as SPI: registers from 0x1400 and buffer slots up to 0x1487.
        /// </summary>
        public enum CommI2cVars : ushort
        {
            GroupId = 0x1400,
            I2CCNTR = GroupId, I2CSTTS, I2CRXLEN, I2CRXCNT, I2CTXLEN, I2CTXCNT,
            I2CADDRESS, I2CRESERVED0
        }

        /// <summary>
        /// The same layout again: registers from 0x1500 and buffer slots up to 0x1587.
        /// </summary>
        public enum CommUartVars : ushort
        {
            GroupId = 0x1500,
            UARTCNTR = GroupId, UARTSTTS, UARTRXLEN, UARTRXCNT, UARTTXLEN, 
            UARTTXCNT, UARTRESERVED0, UARTRESERVED1
        }

        /// <summary>
        /// Preset ids start at 0x400 and follow ServoPresetNames one for one. Its 372 entries end
        /// at 0x573, below the script variable range at 0x700. The blocks for presets 0 to 7 repeat
        /// the same 28 members, so a member has the same offset within every preset's block.
        /// </summary>
        public enum ServoPresetVars : ushort
        {
            GroupId = 0x400,
            PRIDX = GroupId, PRPFT, PRVFT, PR0KP, PR0PKI,PR0PLI, PR0KV, PR0KI, PR0LI, PR0FNP, PR0FRN, 
            PR0ENR, PR0DZMIN, PR0DZMAX, PR0BQ1A1, PR0BQ1A2, PR0BQ1B0, PR0BQ1B1, PR0BQ1B2, PR0BQ2A1, 
            PR0BQ2A2, PR0BQ2B0, PR0BQ2B1, PR0BQ2B2, PR0DCG, PR0DCFA1, PR0DCFA2, PR0DCFB0, PR0DCFB1, 
            PR0DCFB2, PR0CFG,
            PR1KP, PR1PKI,  PR1PLI, PR1KV, PR1KI, PR1LI, PR1FNP, PR1FRN, 
            PR1ENR, PR1DZMIN, PR1DZMAX, PR1BQ1A1, PR1BQ1A2, PR1BQ1B0, PR1BQ1B1, PR1BQ1B2, PR1BQ2A1,
            PR1BQ2A2, PR1BQ2B0, PR1BQ2B1, PR1BQ2B2, PR1DCG, PR1DCFA1, PR1DCFA2, PR1DCFB0, 
            PR1DCFB1, PR1DCFB2, PR1CFG,
            PR2KP, PR2PKI, PR2PLI, PR2KV, PR2KI, PR2LI, PR2FNP, PR2FRN,
            PR2ENR, PR2DZMIN, PR2DZMAX, PR2BQ1A1, PR2BQ1A2, PR2BQ1B0, PR2BQ1B1, PR2BQ1B2, PR2BQ2A1,
            PR2BQ2A2, PR2BQ2B0, PR2BQ2B1, PR2BQ2B2, PR2DCG, PR2DCFA1, PR2DCFA2, PR2DCFB0, PR2DCFB1, 
            PR2DCFB2, PR2CFG,
            PR3KP, PR3PKI, PR3PLI, PR3KV, PR3KI, PR3LI, PR3FNP, PR3FRN,
            PR3ENR, PR3DZMIN, PR3DZMAX, PR3BQ1A1, PR3BQ1A2, PR3BQ1B0, PR3BQ1B1, PR3BQ1B2,
            PR3BQ2A1, PR3BQ2A2, PR3BQ2B0, PR3BQ2B1, PR3BQ2B2, PR3DCG, PR3DCFA1, PR3DCFA2, PR3DCFB0,
            PR3DCFB1, PR3DCFB2, PR3CFG,
            PR4KP, PR4PKI, PR4PLI, PR4KV, PR4KI,PR4LI, PR4FNP, PR4FRN, 
            PR4ENR, PR4DZMIN, PR4DZMAX, PR4BQ1A1, PR4BQ1A2, PR4BQ1B0, PR4BQ1B1, PR4BQ1B2, PR4BQ2A1, 
            PR4BQ2A2, PR4BQ2B0, PR4BQ2B1, PR4BQ2B2, PR4DCG, PR4DCFA1, PR4DCFA2, PR4DCFB0, PR4DCFB1, 
            PR4DCFB2, PR4CFG,
            PR5KP, PR5PKI, PR5PLI, PR5KV, PR5KI,PR5LI, PR5FNP, PR5FRN, 
            PR5ENR, PR5DZMIN, PR5DZMAX, PR5BQ1A1, PR5BQ1A2, PR5BQ1B0, PR5BQ1B1, PR5BQ1B2, PR5BQ2A1, 
            PR5BQ2A2, PR5BQ2B0, PR5BQ2B1, PR5BQ2B2, PR5DCG, PR5DCFA1, PR5DCFA2, PR5DCFB0, PR5DCFB1, 
            PR5DCFB2, PR5CFG,
            PR6KP, PR6PKI, PR6PLI, PR6KV, PR6KI,PR6LI, PR6FNP, PR6FRN, 
            PR6ENR, PR6DZMIN, PR6DZMAX, PR6BQ1A1, PR6BQ1A2, PR6BQ1B0, PR6BQ1B1, PR6BQ1B2, PR6BQ2A1, 
            PR6BQ2A2, PR6BQ2B0, PR6BQ2B1, PR6BQ2B2, PR6DCG, PR6DCFA1, PR6DCFA2, PR6DCFB0, PR6DCFB1, 
            PR6DCFB2, PR6CFG,
            PR7KP, PR7PKI, PR7PLI, PR7KV, PR7KI,PR7LI, PR7FNP, PR7FRN, 
            PR7ENR, PR7DZMIN, PR7DZMAX, PR7BQ1A1, PR7BQ1A2, PR7BQ1B0, PR7BQ1B1, PR7BQ1B2, PR7BQ2A1, 
            PR7BQ2A2, PR7BQ2B0, PR7BQ2B1, PR7BQ2B2, PR7DCG, PR7DCFA1, PR7DCFA2, PR7DCFB0, PR7DCFB1, 
            PR7DCFB2, PR7CFG,

            OPMODE,
            PR0PMAP, PR0VMAP, PR0AMAP, 
            PR1PMAP, PR1VMAP, PR1AMAP, 
            PR2PMAP, PR2VMAP, PR2AMAP,
            PR3PMAP, PR3VMAP, PR3AMAP, 
            PR4PMAP, PR4VMAP, PR4AMAP, 
            PR5PMAP, PR5VMAP, PR5AMAP, 
            PR6PMAP, PR6VMAP, PR6AMAP, 
            PR7PMAP, PR7VMAP, PR7AMAP,

            PR0KPN, PR0KP2, PR0KP2N, PR0KP3, PR0KP3N, PR0KPL, PR0KPLN,
            PR1KPN, PR1KP2, PR1KP2N, PR1KP3, PR1KP3N, PR1KPL, PR1KPLN,
            PR2KPN, PR2KP2, PR2KP2N, PR2KP3, PR2KP3N, PR2KPL, PR2KPLN,
            PR3KPN, PR3KP2, PR3KP2N, PR3KP3, PR3KP3N, PR3KPL, PR3KPLN,
            PR4KPN, PR4KP2, PR4KP2N, PR4KP3, PR4KP3N, PR4KPL, PR4KPLN,
            PR5KPN, PR5KP2, PR5KP2N, PR5KP3, PR5KP3N, PR5KPL, PR5KPLN,
            PR6KPN, PR6KP2, PR6KP2N, PR6KP3, PR6KP3N, PR6KPL, PR6KPLN,
            PR7KPN, PR7KP2, PR7KP2N, PR7KP3, PR7KP3N, PR7KPL, PR7KPLN,

            PR0KVL, PR0KPR0, PR0KPR1, PR0KPR2, PR0KPR3, PR0KV2, PR0KI2, PR0LI2,
            PR1KVL, PR1KPR0, PR1KPR1, PR1KPR2, PR1KPR3, PR1KV2, PR1KI2, PR1LI2,
            PR2KVL, PR2KPR0, PR2KPR1, PR2KPR2, PR2KPR3, PR2KV2, PR2KI2, PR2LI2,
            PR3KVL, PR3KPR0, PR3KPR1, PR3KPR2, PR3KPR3, PR3KV2, PR3KI2, PR3LI2,
            PR4KVL, PR4KPR0, PR4KPR1, PR4KPR2, PR4KPR3, PR4KV2, PR4KI2, PR4LI2,
            PR5KVL, PR5KPR0, PR5KPR1, PR5KPR2, PR5KPR3, PR5KV2, PR5KI2, PR5LI2,
            PR6KVL, PR6KPR0, PR6KPR1, PR6KPR2, PR6KPR3, PR6KV2, PR6KI2, PR6LI2,
            PR7KVL, PR7KPR0, PR7KPR1, PR7KPR2, PR7KPR3, PR7KV2, PR7KI2, PR7LI2
        }

        #region Variable Names

        /// <summary>
        /// Names for ids 0..nSystemVars-1, looked up by position: the n-th string becomes id n in
        /// BuildVarList, so inserting a name shifts every later id.
        /// </summary>
        public static string[] varNames = 
        { 
            "POS", "VEL", "ACC", "DEC", "KDEC", "TPOS", "RPOS", "RVEL", "ENPOS", "FPOS", "FVEL", 
            "FACC", "PE", "KP", "KV", "KI", "LI", "BQA1", "BQA2", "BQB0", "BQB1", "BQB2", "ENR", 
            "MFREQ", "SPRD", "DMODE", "MFREQ1", "PWMZERO","PWMMIN", "PWMMAX", "AIN0", "AIN1", "AIN2", 
            "AIN3", "AOUT0", "AOUTSC0", "AOUT1", "AOUTSC1", "TIME", "DOL", "DZMIN", "DZMAX", "ZFF", "FRP", 
            "FRN", "DOUT", "SCO", "SLP", "SLN", "PEL", "TEL", "MTL", "POSI", "DOFFS", "PPW", "AIN4", 
            "AIN5", "AIN6", "AIN7", "AIN8", "AIN9", "AIN10", "AIN11", "MCF_SF", "PKI", "PLI", "MCF_FF", 
            "BQ2A1", "BQ2A2", "BQ2B0", "BQ2B1", "BQ2B2",
            "XAXIS", "IO_0", "IO_1", "IO_2", "IO_3", "IO_4", "IO_5", "IO_6", "IO_7", 
            "IO_8", "IO_9", "IO_10", "IO_11", "IO_12", "IO_13", "IO_14", "IO_15", 
            "S_QUEUE", "S_MOVE", "S_BUSY", "S_IND", "S_HOME", "S_INPOS", "POSOFFS", 
            "DCG","DCFA1", "DCFA2", "DCFB0", "DCFB1", "DCFB2", "MCF_TS", "MCF_AT", "MCF_TT", "MCF_PL", 
            "MCF_TD", "MTTMP", "MCF_DB", "MCF_DT", "MFREQOFFS", "MFREQHYST", "BLOUT", "JERK", "SSTAT", 
            "MTNPHS", "VELINT", "SERVOTICK", "FPOS0", "FPOS1", "FPOS2", "FPOS3", "FVEL0", "FVEL1", 
            "FVEL2", "FVEL3", "FACC0", "FACC1", "FACC2", "FACC3", "GEAR0", "GEAR1", "GEAR2", 
            "GEAR3", "PMAP", "VMAP", "AMAP", "OFFS0", "OFFS1", "OFFS2", "OFFS3", 
            "ENPRD", "KPN", "KP2", "KP2N", "KP3", "KP3N", "KPL", "KPLN", "KVL", "KPR0", "KPR1", "KPR2",
            "KPR3", "KV2", "KI2", "LI2", "PLPRD",
            "BQDF1", "BQDF2", "BQDF3", "BACONFIG", 
            "BAPRESS", "BATEMP", "KIB", "KI2B", "VELFIL", "DCGKI",
            "DCGKB", "DCGLI", "DCGIN", "QGYROA1", "QGYROB0", "QGYROB1", "QENCA1", "QENCB0", "QENCB1", 
            "QLPA1", "QLPB0", "QLPB1"


		};
        #endregion
        /// <summary>
        /// One tag per system id, in the same order as Vars and varNames. BuildVarList adds
        /// VT_SYSTEM to each, and CheckVarTag indexes the array directly by id. An entry without
        /// VT_AXIS, such as SPRD, compiles to PushVar rather than PushAxVar.
        /// </summary>
        static ushort[] VarsTag = 
        {  
                    // Servo vars
                    VT_AXIS | VT_POS,                                               // POS
                    VT_AXIS | VT_FLASH,                                             // VEL
                    VT_AXIS | VT_FLASH,                                             // ACC
                    VT_AXIS | VT_FLASH,                                             // DEC
                    VT_AXIS | VT_FLASH,                                             // KDEC
                    VT_AXIS | VT_POS | VT_READONLY,                                 // TPOS
                    VT_AXIS | VT_POS | VT_READONLY,                                 // RPOS
                    VT_AXIS | VT_READONLY,                                          // RVEL
                    VT_AXIS | VT_READONLY,                                          // ENPOS
                    VT_AXIS | VT_POS | VT_SET | VT_READONLY,                        // FPOS
                    VT_AXIS | VT_READONLY,                                          // FVEL
                    VT_AXIS | VT_READONLY,                                          // FACC
                    VT_AXIS | VT_POS | VT_READONLY,                                 // PE
                    VT_AXIS | VT_FLASH,                                             // KP
                    VT_AXIS | VT_FLASH,                                             // KV
                    VT_AXIS | VT_FLASH,                                             // KI
                    VT_AXIS | VT_FLASH,                                             // LI
                    VT_AXIS | VT_FLASH,                                             // BQA1
                    VT_AXIS | VT_FLASH,                                             // BQA2
                    VT_AXIS | VT_FLASH,                                             // BQB0
                    VT_AXIS | VT_FLASH,                                             // BQB1
                    VT_AXIS | VT_FLASH,                                             // BQB2
                    VT_AXIS | VT_FLASH,                                             // ENR
                    VT_AXIS | VT_READONLY,                                          // MFREQ
                    VT_READONLY,                                                    // SPRD
                    VT_AXIS | VT_READONLY,                                          // DMODE
                    VT_AXIS | VT_READONLY,                                          // MFREQ1
                    VT_AXIS | VT_READONLY,                                          // PWMZERO
                    VT_AXIS | VT_READONLY,                                          // PWMMIN
                    VT_AXIS | VT_READONLY,                                          // PWMMAX
                    VT_AIO | VT_READONLY,                                           // AIN0
                    VT_AIO | VT_READONLY,                                           // AIN1
                    VT_AIO | VT_READONLY,                                           // AIN2
                    VT_AIO | VT_READONLY,                                           // AIN3
                    VT_SET | VT_READONLY,                                           // AOUT0
                    VT_NONE,                                                        // AOUTSC0
                    VT_SET | VT_READONLY,                                           // AOUT1
                    VT_NONE,                                                        // AOUTSC1
                    VT_SET | VT_READONLY,                                           // TIME
                    VT_AXIS | VT_FLASH,                                             // DOL
                    VT_AXIS | VT_POS | VT_FLASH,                                    // DZMIN
                    VT_AXIS | VT_POS | VT_FLASH,                                    // DZMAX
                    VT_AXIS | VT_POS | VT_FLASH,                                    // ZFF
                    VT_AXIS | VT_FLASH,                                             // FRP
                    VT_AXIS | VT_FLASH,                                             // FRN
                    VT_AXIS | VT_READONLY,                                          // DOUT
                    VT_AXIS | VT_READONLY,                                          // SCO
                    VT_AXIS | VT_POS | VT_FLASH,                                    // SLP
                    VT_AXIS | VT_POS | VT_FLASH,                                    // SLN
                    VT_AXIS | VT_POS | VT_FLASH,                                    // PEL
                    VT_FLASH,                                                       // TEL
                    VT_AXIS | VT_FLASH,                                             // MTL
                    VT_AXIS | VT_POS | VT_READONLY,                                 // POSI
                    VT_AXIS | VT_FLASH,                                             // DOFFS
                    VT_AXIS | VT_FLASH,                                             // PPW
                    VT_AIO | VT_READONLY,                                           // AIN4
                    VT_AIO | VT_READONLY,                                           // AIN5
                    VT_AIO | VT_READONLY,                                           // AIN6
                    VT_AIO | VT_READONLY,                                           // AIN7
                    VT_AIO | VT_READONLY,                                           // AIN8
                    VT_AIO | VT_READONLY,                                           // AIN9
                    VT_AIO | VT_READONLY,                                           // AIN10
                    VT_AIO | VT_READONLY,                                           // AIN11
                    VT_AXIS | VT_FLASH,                                             // MCF_SF
                    VT_AXIS | VT_FLASH,                                             // PKI
                    VT_AXIS | VT_FLASH,                                             // PLI
                    VT_AXIS | VT_FLASH,                                             // MCF_FF
                    VT_AXIS | VT_FLASH,                                             // BQ2A1
                    VT_AXIS | VT_FLASH,                                             // BQ2A2
                    VT_AXIS | VT_FLASH,                                             // BQ2B0
                    VT_AXIS | VT_FLASH,                                             // BQ2B1
                    VT_AXIS | VT_FLASH,                                             // BQ2B2
                    VT_NONE,                                                        // XAXIS
                    VT_DIO,                                                         // IO_0
                    VT_DIO,                                                         // IO_1
                    VT_DIO,                                                         // IO_2
                    VT_DIO,                                                         // IO_3
                    VT_DIO,                                                         // IO_4
                    VT_DIO,                                                         // IO_5
                    VT_DIO,                                                         // IO_6
                    VT_DIO,                                                         // IO_7
                    VT_DIO,                                                         // IO_8
                    VT_DIO,                                                         // IO_9
                    VT_DIO,                                                         // IO_10
                    VT_DIO,                                                         // IO_11
                    VT_DIO,                                                         // IO_12
                    VT_DIO,                                                         // IO_13
                    VT_DIO,                                                         // IO_14
                    VT_DIO,                                                         // IO_15
                    VT_AXIS | VT_READONLY | VT_FLAG,                                // S_QUEUE
                    VT_AXIS | VT_READONLY | VT_FLAG,                                // S_MOVE
                    VT_AXIS | VT_READONLY | VT_FLAG,                                // S_BUSY
                    VT_AXIS | VT_SET | VT_READONLY | VT_FLAG,                       // S_IND
                    VT_AXIS | VT_FLAG,                                              // S_HOME
                    VT_AXIS | VT_READONLY | VT_FLAG,                                // S_INPOS
                    VT_AXIS | VT_FLASH | VT_SET | VT_READONLY,                      // POSOFFS
                    VT_AXIS | VT_FLASH,                                             // DCG
                    VT_AXIS | VT_FLASH,                                             // DCFA1
                    VT_AXIS | VT_FLASH,                                             // DCFA2
                    VT_AXIS | VT_FLASH,                                             // DCFB0
                    VT_AXIS | VT_FLASH,                                             // DCFB1
                    VT_AXIS | VT_FLASH,                                             // DCFB2
                    VT_AXIS | VT_FLASH,                                             // MCF_TS
                    VT_AXIS | VT_FLASH,                                             // MCF_AT
                    VT_AXIS | VT_FLASH,                                             // MCF_TT
                    VT_AXIS | VT_FLASH,                                             // MCF_PL
                    VT_AXIS | VT_FLASH,                                             // MCF_TD
                    VT_AXIS | VT_READONLY,                                          // MTTMP
                    VT_READONLY,                                                    // MCF_DB
                    VT_AXIS | VT_FLASH,                                             // MCF_DT
                    VT_AXIS | VT_READONLY,                                          // MFREQOFFS
                    VT_AXIS | VT_SET | VT_READONLY,                                 // MFREQHYST
                    VT_AXIS | VT_FLASH,                                             // BLOUT
                    VT_AXIS | VT_FLASH,                                             // JERK
                    VT_SET | VT_READONLY,                                           // SSTAT
                    VT_AXIS | VT_READONLY,                                          // MTNPHS
                    VT_AXIS | VT_SET | VT_READONLY,                                 // VELINT
                    VT_SET | VT_READONLY,                                           // SERVOTICK
                    VT_AXIS | VT_POS | VT_SET | VT_READONLY,                        // FPOS0
                    VT_AXIS | VT_POS | VT_SET | VT_READONLY,                        // FPOS1
                    VT_AXIS | VT_POS | VT_SET | VT_READONLY,                        // FPOS2
                    VT_AXIS | VT_POS | VT_SET | VT_READONLY,                        // FPOS3
                    VT_AXIS | VT_READONLY,                                          // FVEL0
                    VT_AXIS | VT_READONLY,                                          // FVEL1
                    VT_AXIS | VT_READONLY,                                          // FVEL2
                    VT_AXIS | VT_READONLY,                                          // FVEL3
                    VT_AXIS | VT_READONLY,                                          // FACC0
                    VT_AXIS | VT_READONLY,                                          // FACC1
                    VT_AXIS | VT_READONLY,                                          // FACC2
                    VT_AXIS | VT_READONLY,                                          // FACC3
                    VT_AXIS | VT_FLASH,                                             // GEAR0
                    VT_AXIS | VT_FLASH,                                             // GEAR1
                    VT_AXIS | VT_FLASH,                                             // GEAR2
                    VT_AXIS | VT_FLASH,                                             // GEAR3
                    VT_AXIS | VT_FLASH,                                             // PMAP
                    VT_AXIS | VT_FLASH,                                             // VMAP
                    VT_AXIS | VT_FLASH,                                             // AMAP
                    VT_AXIS | VT_FLASH,                                             // OFFS0
                    VT_AXIS | VT_FLASH,                                             // OFFS1
                    VT_AXIS | VT_FLASH,                                             // OFFS2
                    VT_AXIS | VT_FLASH,                                             // OFFS3
                    VT_AXIS | VT_FLASH,                                             // ENPRD
                    VT_AXIS | VT_FLASH,                                             // KPN
                    VT_AXIS | VT_FLASH,                                             // KP2
                    VT_AXIS | VT_FLASH,                                             // KP2N
                    VT_AXIS | VT_FLASH,                                             // KP3
                    VT_AXIS | VT_FLASH,                                             // KP3N
                    VT_AXIS | VT_FLASH,                                             // KPL
                    VT_AXIS | VT_FLASH,                                             // KPLN
                    VT_AXIS | VT_FLASH,                                             // KVL
                    VT_AXIS | VT_FLASH,                                             // KPR0
                    VT_AXIS | VT_FLASH,                                             // KPR1
                    VT_AXIS | VT_FLASH,                                             // KPR2
                    VT_AXIS | VT_FLASH,                                             // KPR3
                    VT_AXIS | VT_FLASH,                                             // KV2
                    VT_AXIS | VT_FLASH,                                             // KI2
                    VT_AXIS | VT_FLASH,                                             // LI2
                    VT_FLASH,                                                       // PLPRD
                    VT_AXIS | VT_READONLY,                                          // BQDF1
                    VT_AXIS | VT_READONLY,                                          // BQDF2
                    VT_AXIS | VT_READONLY,                                          // BQDF3
                    VT_FLASH,                                                       // BACONFIG
                    VT_READONLY,                                                    // BAPRESS
                    VT_READONLY,                                                    // BATEMP
                    VT_AXIS | VT_FLASH,                                             // KIB
                    VT_AXIS | VT_FLASH,                                             // KI2B
                    VT_AXIS | VT_FLASH,                                             // VELFIL
                    VT_AXIS | VT_FLASH,                                             // DCGKI
                    VT_AXIS | VT_FLASH,                                             // DCGKB
                    VT_AXIS | VT_FLASH,                                             // DCGLI
                    VT_AXIS | VT_FLASH,                                             // DCGIN
                    VT_AXIS | VT_FLASH,                                             // QGYROA1
                    VT_AXIS | VT_FLASH,                                             // QGYROB0
                    VT_AXIS | VT_FLASH,                                             // QGYROB1
                    VT_AXIS | VT_FLASH,                                             // QENCA1
                    VT_AXIS | VT_FLASH,                                             // QENCB0
                    VT_AXIS | VT_FLASH,                                             // QENCB1
                    VT_AXIS | VT_FLASH,                                             // QLPA1
                    VT_AXIS | VT_FLASH,                                             // QLPB0
                    VT_AXIS | VT_FLASH                                              // QLPB1
        };

        //! Service preset variables
        public static string[] ServoPresetNames = 
        { 
        "PRIDX", 
        "PRPFT",
        "PRVFT",
        "PR0KP",
        "PR0PKI",
        "PR0PLI",
        "PR0KV",
        "PR0KI",
        "PR0LI",
        "PR0FNP",
        "PR0FRN",
        "PR0ENR",
        "PR0DZMIN",
        "PR0DZMAX",
        "PR0BQ1A1",
        "PR0BQ1A2",
        "PR0BQ1B0",
        "PR0BQ1B1",
        "PR0BQ1B2",
        "PR0BQ2A1",
        "PR0BQ2A2",
        "PR0BQ2B0",
        "PR0BQ2B1",
        "PR0BQ2B2",
        "PR0DCG",
        "PR0DCFA1",
        "PR0DCFA2", 
        "PR0DCFB0",
        "PR0DCFB1",
        "PR0DCFB2",
        "PR0CFG",
        "PR1KP", 
        "PR1PKI",
        "PR1PLI",
        "PR1KV", 
        "PR1KI", 
        "PR1LI", 
        "PR1FNP",
        "PR1FRN",
        "PR1ENR",
        "PR1DZMIN",
        "PR1DZMAX",
        "PR1BQ1A1",
        "PR1BQ1A2",
        "PR1BQ1B0",
        "PR1BQ1B1",
        "PR1BQ1B2",
        "PR1BQ2A1",
        "PR1BQ2A2",
        "PR1BQ2B0",
        "PR1BQ2B1",
        "PR1BQ2B2",
        "PR1DCG",
        "PR1DCFA1",
        "PR1DCFA2", 
        "PR1DCFB0",
        "PR1DCFB1",
        "PR1DCFB2",
        "PR1CFG",
        "PR2KP", 
        "PR2PKI",
        "PR2PLI",
        "PR2KV", 
        "PR2KI", 
        "PR2LI", 
        "PR2FNP",
        "PR2FRN",
        "PR2ENR",
        "PR2DZMIN",
        "PR2DZMAX",
        "PR2BQ1A1",
        "PR2BQ1A2",
        "PR2BQ1B0",
        "PR2BQ1B1",
        "PR2BQ1B2",
        "PR2BQ2A1",
        "PR2BQ2A2",
        "PR2BQ2B0",
        "PR2BQ2B1",
        "PR2BQ2B2",
        "PR2DCG",
        "PR2DCFA1",
        "PR2DCFA2", 
        "PR2DCFB0",
        "PR2DCFB1",
        "PR2DCFB2",
        "PR2CFG",
        "PR3KP" , 
        "PR3PKI",
        "PR3PLI",
        "PR3KV" , 
        "PR3KI" , 
        "PR3LI" , 
        "PR3FNP",
        "PR3FRN",
        "PR3ENR",
        "PR3DZMIN",
        "PR3DZMAX",
        "PR3BQ1A1",
        "PR3BQ1A2",
        "PR3BQ1B0",
        "PR3BQ1B1",
        "PR3BQ1B2",
        "PR3BQ2A1",
        "PR3BQ2A2",
        "PR3BQ2B0",
        "PR3BQ2B1",
        "PR3BQ2B2",
        "PR3DCG",
        "PR3DCFA1",
        "PR3DCFA2", 
        "PR3DCFB0",
        "PR3DCFB1",
        "PR3DCFB2",
        "PR3CFG",
        "PR4KP" , 
        "PR4PKI",
        "PR4PLI",
        "PR4KV" , 
        "PR4KI" , 
        "PR4LI" , 
        "PR4FNP",
        "PR4FRN",
        "PR4ENR",
        "PR4DZMIN",
        "PR4DZMAX",
        "PR4BQ1A1",
        "PR4BQ1A2",
        "PR4BQ1B0",
        "PR4BQ1B1",
        "PR4BQ1B2",
        "PR4BQ2A1",
        "PR4BQ2A2",
        "PR4BQ2B0",
        "PR4BQ2B1",
        "PR4BQ2B2",
        "PR4DCG",
        "PR4DCFA1",
        "PR4DCFA2", 
        "PR4DCFB0",
        "PR4DCFB1",
        "PR4DCFB2",
        "PR4CFG",
        "PR5KP" , 
        "PR5PKI",
        "PR5PLI",
        "PR5KV" , 
        "PR5KI" , 
        "PR5LI" , 
        "PR5FNP",
        "PR5FRN",
        "PR5ENR",
        "PR5DZMIN",
        "PR5DZMAX",
        "PR5BQ1A1",
        "PR5BQ1A2",
        "PR5BQ1B0",
        "PR5BQ1B1",
        "PR5BQ1B2",
        "PR5BQ2A1",
        "PR5BQ2A2",
        "PR5BQ2B0",
        "PR5BQ2B1",
        "PR5BQ2B2",
        "PR5DCG",
        "PR5DCFA1",
        "PR5DCFA2", 
        "PR5DCFB0",
        "PR5DCFB1",
        "PR5DCFB2",
        "PR5CFG",
        "PR6KP" , 
        "PR6PKI",
        "PR6PLI",
        "PR6KV" , 
        "PR6KI" , 
        "PR6LI" , 
        "PR6FNP",
        "PR6FRN",
        "PR6ENR",
        "PR6DZMIN",
        "PR6DZMAX",
        "PR6BQ1A1",
        "PR6BQ1A2",
        "PR6BQ1B0",
        "PR6BQ1B1",
        "PR6BQ1B2",
        "PR6BQ2A1",
        "PR6BQ2A2",
        "PR6BQ2B0",
        "PR6BQ2B1",
        "PR6BQ2B2",
        "PR6DCG",
        "PR6DCFA1",
        "PR6DCFA2", 
        "PR6DCFB0",
        "PR6DCFB1",
        "PR6DCFB2",
        "PR6CFG",
        "PR7KP" , 
        "PR7PKI",
        "PR7PLI",
        "PR7KV" , 
        "PR7KI" , 
        "PR7LI" , 
        "PR7FNP",
        "PR7FRN",
        "PR7ENR",
        "PR7DZMIN",
        "PR7DZMAX",
        "PR7BQ1A1",
        "PR7BQ1A2",
        "PR7BQ1B0",
        "PR7BQ1B1",
        "PR7BQ1B2",
        "PR7BQ2A1",
        "PR7BQ2A2",
        "PR7BQ2B0",
        "PR7BQ2B1",
        "PR7BQ2B2",
        "PR7DCG",
        "PR7DCFA1",
        "PR7DCFA2", 
        "PR7DCFB0",
        "PR7DCFB1",
        "PR7DCFB2",
        "PR7CFG",

        "OPMODE",
        "PR0PMAP","PR0VMAP","PR0AMAP", 
        "PR1PMAP","PR1VMAP","PR1AMAP", 
        "PR2PMAP","PR2VMAP","PR2AMAP",
        "PR3PMAP","PR3VMAP","PR3AMAP", 
        "PR4PMAP","PR4VMAP","PR4AMAP", 
        "PR5PMAP","PR5VMAP","PR5AMAP", 
        "PR6PMAP","PR6VMAP","PR6AMAP", 
        "PR7PMAP","PR7VMAP","PR7AMAP",

        "PR0KPN","PR0KP2","PR0KP2N", "PR0KP3", "PR0KP3N", "PR0KPL", "PR0KPLN",
        "PR1KPN","PR1KP2","PR1KP2N", "PR1KP3", "PR1KP3N", "PR1KPL", "PR1KPLN",
        "PR2KPN","PR2KP2","PR2KP2N", "PR2KP3", "PR2KP3N", "PR2KPL", "PR2KPLN",
        "PR3KPN","PR3KP2","PR3KP2N", "PR3KP3", "PR3KP3N", "PR3KPL", "PR3KPLN",
        "PR4KPN","PR4KP2","PR4KP2N", "PR4KP3", "PR4KP3N", "PR4KPL", "PR4KPLN",
        "PR5KPN","PR5KP2","PR5KP2N", "PR5KP3", "PR5KP3N", "PR5KPL", "PR5KPLN",
        "PR6KPN","PR6KP2","PR6KP2N", "PR6KP3", "PR6KP3N", "PR6KPL", "PR6KPLN",
        "PR7KPN","PR7KP2","PR7KP2N", "PR7KP3", "PR7KP3N", "PR7KPL", "PR7KPLN",		

        "PR0KVL","PR0KPR0","PR0KPR1","PR0KPR2","PR0KPR3","PR0KV2","PR0KI2","PR0LI2",
        "PR1KVL","PR1KPR0","PR1KPR1","PR1KPR2","PR1KPR3","PR1KV2","PR1KI2","PR1LI2",
        "PR2KVL","PR2KPR0","PR2KPR1","PR2KPR2","PR2KPR3","PR2KV2","PR2KI2","PR2LI2",
        "PR3KVL","PR3KPR0","PR3KPR1","PR3KPR2","PR3KPR3","PR3KV2","PR3KI2","PR3LI2",
        "PR4KVL","PR4KPR0","PR4KPR1","PR4KPR2","PR4KPR3","PR4KV2","PR4KI2","PR4LI2",
        "PR5KVL","PR5KPR0","PR5KPR1","PR5KPR2","PR5KPR3","PR5KV2","PR5KI2","PR5LI2",
        "PR6KVL","PR6KPR0","PR6KPR1","PR6KPR2","PR6KPR3","PR6KV2","PR6KI2","PR6LI2",
        "PR7KVL","PR7KPR0","PR7KPR1","PR7KPR2","PR7KPR3","PR7KV2","PR7KI2","PR7LI2"
        
        };
        /// <summary>
        /// Tags aligned with ServoPresetNames and read with the same index in BuildVarList, so the
        /// two arrays keep the same length of 372; each entry also gets VT_EXT_VAR there. PRIDX
        /// carries no flags, so it takes plain assignment but not set, while PRPFT and PRVFT are
        /// read-only.
        /// </summary>
        static ushort[] ServoPresetTag = 
        {
            0, VT_READONLY, VT_READONLY,

            // PR0
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR1
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR2
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR3
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR4
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR5
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR6
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            // PR7
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,

            // OPMODE and maps
            VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH,

            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,

            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH,
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH
        };
        #endregion

        #region Internal members

        /// <summary>
        /// Bytecode of the current compile. Compile clears it, and ForLoop swaps in a scratch list
        /// while it parses the step expression.
        /// </summary>
        static List<byte> Code = new List<byte>();
        /// <summary>
        /// Float pool addressed by PushConst's one-byte index; equal values share one slot.
        /// </summary>
        static List<float> Const=new List<float>();
        /// <summary>
        /// Label names, with their code offsets stored in Jumps at the same index. A Jumps value of
        /// -1 means the label has been referenced but not placed. Branch opcodes carry the index,
        /// and Compile writes Jumps out as the jump table.
        /// </summary>
        static List<string> Labels = new List<string>();
        static List<short> Jumps = new List<short>();
        /// <summary>
        /// Counter behind the anonymous names $$$L1, $$$L2 and so on. Compile does not reset it, so
        /// numbering continues across compiles; only the names change, and names are not written
        /// into the image.
        /// </summary>
        static int AutoLabel = 0;

        /// <summary>
        /// Prog is the script text, with cP as the read position and nP as its length. cS counts
        /// the newlines passed (the 0-based line), and cS1 holds the last line that received a line
        /// marker.
        /// </summary>
        static string Prog;
        static int cS;
        static int cS1;
        static int cP;
        static int nP;
        /// <summary>
        /// Word read at the start of a statement; Assignment takes its target name from here rather
        /// than from a parameter.
        /// </summary>
        static string Lex1;
        /// <summary>
        /// Id of the control word that ended the last Compile1 call. Condition, ForLoop and
        /// WhileLoop test it for END_ID or ELSE_ID after their nested body returns.
        /// </summary>
        static int LexId;
        static ushort AssignVar;
        /// <summary>
        /// Set to cS1 when a compile succeeds: the 0-based index of the last line that got a line
        /// marker.
        /// </summary>
        public static int ScriptLineCount = 0;
        #endregion

        #region Command definitions
        /// <summary>
        /// Row order matches Commands. Compile1 and Term find a word's index in Commands, then read
        /// ComTable at that index, and Command emits that same index after CallSystem. For example,
        /// 'config' takes up to 8 arguments, of which the first 2 are required.
        /// </summary>
        public static ComDe[] ComTable =
        {
            new ComDe("moveto",     0,  1, 1),
            new ComDe("move",       1,  1, 1),
            new ComDe("home",       2,  4, 1),
            new ComDe("delay",      3,  1, 1),
            new ComDe("setposition",4,  1, 1),
            new ComDe("openloop",   5,  1, 1),
            new ComDe("velocityloop",6, 1, 1),
            new ComDe("nmove",      7,  1, 1),
            new ComDe("nhome",      8,  4, 1),
            new ComDe("kill",       9,  0, 0),
            new ComDe("enable",     10, 0, 0),
            new ComDe("disable",    11, 0, 0),
            new ComDe("config",     12, 8, 2),
            new ComDe("log",        13, 11, 1),
            new ComDe("pause",      14, 0, 0),
            new ComDe("ppi",        15, 3, 0),
            new ComDe("getvar",     16, 2, 1, true),
            new ComDe("abs",        17, 1, 1, true),
            new ComDe("sqrt",       18, 1, 1, true),
            new ComDe("sin",        19, 1, 1, true),
            new ComDe("cos",        19, 1, 1, true),
            new ComDe("tan",        19, 1, 1, true),
            new ComDe("rand",       20, 0, 1, true),
            new ComDe("mfcalib",    21, 0, 0),
            new ComDe("scopestart", 22, 1, 0),
            new ComDe("scopestop",  23, 0, 0),
            new ComDe("ConfigBiQuadFilter", 24, 6, 4),
            new ComDe("floor",      25, 1, 1, true),
            new ComDe("ceil",       26, 1, 1, true),
            new ComDe("round",      27, 1, 1, true),
            new ComDe("positionloop",28,3, 2),
            new ComDe("softreset",  29, 0, 0),
        };
        #endregion

        /// <summary>
        /// Same order and spelling as ComTable's Name fields. Lookups compare exact strings, so
        /// 'ConfigBiQuadFilter' must be typed with those capitals.
        /// </summary>
        public static string[] Commands = 
            { 
            "moveto", "move", "home", "delay", "setposition", "openloop", "velocityloop", "nmove",
            "nhome", "kill", "enable", "disable", "config", "log", "pause", "ppi", "getvar", "abs",
            "sqrt", "sin", "cos", "tan", "rand","mfcalib", "scopestart", "scopestop", 
            "ConfigBiQuadFilter","floor", "ceil", "round", "positionloop", "softreset"
        };

        #region Built-in variables

        #region Command Interface registers
        /// <summary>
        /// The eight control register names. InitCommUartVarsArray replaces this array with a
        /// longer one that also holds UARTRX00..UARTRX63 and UARTTX00..UARTTX63.
        /// </summary>
        public static string[] CommUartNames = 
        { 
                "UARTCNTR", "UARTSTTS", "UARTRXLEN", "UARTRXCNT", "UARTTXLEN", "UARTTXCNT", 
                "UARTRESERVED0", "UARTRESERVED1" 
        };

        /// <summary>
        /// Tags for the eight UART registers in name order: CNTR, RXLEN and TXLEN accept set, and
        /// the remaining five are read-only.
        /// </summary>
        static ushort[] CommUartVarsTag = 
        {
            VT_SET, VT_READONLY, VT_SET,
            VT_READONLY, VT_SET, VT_READONLY,
            VT_READONLY, VT_READONLY
        };
        #endregion

        #region Command variables
        /// <summary>
        /// The eight SPI control register names; InitCommSpiVarsArray replaces the array with one
        /// that adds the 128 buffer slot names.
        /// </summary>
        public static string[] CommSpiNames = 
        { 
                "SPICNTR", "SPISTTS", "SPIRXLEN", "SPIRXCNT", "SPITXLEN", "SPITXCNT", 
                "SPIRESERVED0", "SPIRESERVED1" 
        };

        /// <summary>
        /// In name order, SPICNTR, SPIRXLEN and SPITXLEN accept set, and the other five are
        /// read-only.
        /// </summary>
        static ushort[] CommSpiVarsTag = 
        {
            VT_SET, VT_READONLY,
            VT_SET, VT_READONLY, VT_SET,
            VT_READONLY, VT_READONLY, VT_READONLY
        };

        /// <summary>
        /// The eight I2C register names; InitCommI2cVarsArray extends them the same way.
        /// </summary>
        public static string[] CommI2cNames = 
        { 
                "I2CCNTR", "I2CSTTS", "I2CRXLEN", "I2CRXCNT", "I2CTXLEN", "I2CTXCNT", 
                "I2CADDRESS", "I2CRESERVED0" 
        };

        /// <summary>
        /// I2CADDRESS has no flags, so it takes plain assignment but not set; the CNTR and LEN
        /// registers accept set, and the rest are read-only.
        /// </summary>
        static ushort[] CommI2cVarsTag = 
        {
            VT_SET, VT_READONLY, VT_SET,
            VT_READONLY, VT_SET, VT_READONLY, 
            VT_NONE, VT_READONLY
            
        };
        #endregion

        #region Gyro variables

        /// <summary>
        /// Order decides the id: entry i gets GyroVars.GTMP + i in BuildVarList, and GyroVarsTag
        /// must list that entry's flags at the same i.
        /// </summary>
        public static string[] GyroNames = 
        { 
            "GTMP", "GRAWX", "GRAWY", "GRAWZ", "GTDFTX","GTDFTY","GTDFTZ", "GAVERX", "GAVERY", 
            "GAVERZ", "GVELX", "GVELY", "GVELZ", "GVEL", "GPOS", "GTDFTEN", "GTDFTXC0", "GTDFTXC1",
            "GTDFTXC2", "GTDFTYC0", "GTDFTYC1", "GTDFTYC2", "GTDFTZC0", "GTDFTZC1", "GTDFTZC2", 
            "GAVEREN", "GAVERTIME", "GOR00", "GOR01", "GOR02", "GOR10", "GOR11", "GOR12", "GOR20", 
            "GOR21", "GOR22", "GEDFTEN", "GEDFTX", "GEDFTY", "GEDFTZ", "GIDFTX", "GIDFTY", "GIDFTZ", 
            "GACCELX", "GACCELY", "GACCELZ", "GTEAVR", "GALPHAX","GALPHAACC","GBETAACC", "GDRIGAIN", 
            "GDRIPOS" 
        };

        /// <summary>
        /// One tag per GyroNames entry. The two axis-tagged entries after GVELZ and the last two
        /// entries compile to the per-axis extended opcodes.
        /// </summary>
        static ushort[] GyroVarsTag = 
        {
            VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, 
            VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, 
            VT_READONLY, VT_AXIS | VT_READONLY, VT_AXIS | VT_SET, VT_FLASH, VT_FLASH, VT_FLASH, 
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH | VT_SET, 
            VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, 
            VT_FLASH, VT_FLASH, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY, VT_READONLY,
            VT_READONLY, VT_READONLY, VT_READONLY, VT_FLASH, VT_FLASH, VT_FLASH, VT_FLASH, 
            VT_AXIS | VT_FLASH, VT_AXIS | VT_READONLY

        };
        #endregion

        #region NG48 variables

        /// <summary>
        /// Script names carry an NG_ prefix. BuildVarList gives them ids counting up from 0x1000
        /// by index.
        /// </summary>
        public static string[] nG58VarNames = 
        { 
            "NG_OPMODE", "NG_POSBQEN", "NG_POSBQA1", "NG_POSBQA2", "NG_POSBQB0", "NG_POSBQB1", 
            "NG_POSBQB2"
        };

        /// <summary>
        /// NG_OPMODE is not per-axis and accepts set. The filter coefficients are per-axis, so
        /// reads and writes of them use PushAxExtVar and PopAxExtVar.
        /// </summary>
        static ushort[] nG58VarsTag = 
        {
            VT_FLASH | VT_SET, VT_AXIS | VT_FLASH, VT_AXIS | VT_FLASH, VT_AXIS | VT_FLASH,
            VT_AXIS | VT_FLASH, VT_AXIS | VT_FLASH, VT_AXIS | VT_FLASH
        };
        #endregion

        #endregion

        #region Command words
        /// <summary>
        /// Opcodes of the device's stack machine. The Push (140..), Pop (160..) and Set (180..)
        /// families share one layout: +1 for the per-axis form, +2 for 16-bit, +4 for flags.
        /// Assignment and Term compute opcodes by adding these offsets to a family base, so the
        /// offsets must stay aligned across the three families.
        /// </summary>
        public enum IMC : byte
	    {
            // Load value from variable to TOS
            PushVar = 140,
            PushAxVar = 141,
            // Load value from 8 or 16-bit variables to TOS
            PushInt16 = 142,
            PushAxInt16 = 143,
		    // Load value from flag to TOS
            PushFlag = 144,
		    PushAxFlag = 145,
		    PushIo = 146,
		    PushAna = 147,
		    /// <summary>
		    /// Carries the 0..19 offset of V0..V19 from UserVars.
		    /// </summary>
		    PushUserVar = 148,
            // Push constant onto TOS
		    PushConst = 149,
            /// <summary>
            /// Followed by a two-byte id, high byte first; the other pushes take a single operand
            /// byte.
            /// </summary>
            PushExtVar = 150,
            PushAxExtVar = 151,
            /// <summary>
            /// Carries the 0..255 offset of a 'var' name from UserVarsExt.
            /// </summary>
            PushUserVarExt  = 152,

            // Save TOS into variable
            PopVar = 160,
            PopAxVar = 161,
		    PopInt16 = 162,
		    PopAxInt16 = 163,
		    PopFlag = 164,
		    PopAxFlag = 165,
		    PopIo = 166,
		    PopAna = 167,
		    PopUserVar = 168,
            // Discard
            Pop = 169,
		    /// <summary>
		    /// Two-byte id like PushExtVar; Assignment adds 1 for the per-axis form.
		    /// </summary>
		    PopExtVar = 170,
		    PopAxExtVar = 171,
            PopUserVarExt  = 172,

            // Copy TOS to variable without destroying TOS
            SetVar = 180,
            SetAxVar = 181,
            SetInt16 = 182,
            SetAxInt16 = 183,
            SetFlag = 184,
            SetAxFlag = 185,
		    SetExtVar = 186,
		    SetAxExtVar = 187,

            /// <summary>
            /// Unary opcodes. The expression parser emits only OpMinus, placed after its operand,
            /// for a leading '-'.
            /// </summary>
            OpInv = 20,
            OpNot = 21,
            OpMinus = 22,
            OpPlus = 23,
        
            /// <summary>
            /// Binary opcodes follow both of their operands in the emitted code, so the stack holds
            /// the left operand below the right one.
            /// </summary>
            OpAnd = 40,
            OpOr = 41,
            OpXor = 42,
            OpEqu = 50,
            OpNequ = 51,
            OpLess = 52,
            OpMore = 53,
            OpLessEqu = 54,
            OpMoreEqu = 55,
            OpShiftLeft = 56,
            OpShiftRight = 57,

            OpAdd = 60,
            OpAdd1 = 61,
            OpSub = 62,

            OpMul = 70,
            OpDiv = 71,
            OpRemainder = 72,

            /// <summary>
            /// Followed by the ComTable index; Command then appends Pop or DiscardFunctionArgs and
            /// the count of values it pushed.
            /// </summary>
            CallSystem = 100,
            /// <summary>
            /// Jump opcodes carry a one-byte index into the jump table, not a code offset. The
            /// table entry holds the offset from the start of the code section.
            /// </summary>
            Branch = 101,
            CBranch = 102,
            ICBranch = 103,
            For = 104,
            ForTo = 105,
            ForStep = 106,
            ForEnd = 107,
            If = 108,
            IfElse = 109,
            IfEnd = 110,
            While = 111,
            WhileEnd = 112,
            /// <summary>
            /// Command embeds a string argument inline as Skip, a length byte and the raw
            /// characters.
            /// </summary>
            Skip = 113,
            DiscardFunctionArgs = 114,
            opCall = 115,
            opReturn = 116,
            Line0 = 240
        };
        #endregion

        #region Command Tables
        /// <summary>
        /// ImmSigned and StandardFunc share the value 0x10, so the number alone cannot tell the two
        /// apart.
        /// </summary>
        public enum AddressType : int
        {
            Stack = 0, ImmSigned = 0x10, ImmUnsigned = 0x20, Var32 = 0x30, Var16 = 0x50, 
            StandardFunc = 0x10
        }
        public enum NumType : byte
        {
            NT_FLOAT, NT_INT32, NT_FLAG
        }
        #endregion

        /// <summary>
        /// Runs InitVarsArray only once per process. The flag matters because each Init*VarsArray
        /// call appends 128 more buffer names to its arrays, so a second run would duplicate them.
        /// </summary>
        static void CompilerCreateInstance()
        {
            if (!InstanceInitialized)
            {
                InstanceInitialized = true;
                AppDomain.CurrentDomain.ProcessExit += new EventHandler(CompilerDestructor);

                InitVarsArray();
            }
        }

        static bool InstanceInitialized = false;

        private static void CompilerDestructor(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Expands the three bus name and tag arrays in place; AddBridgeVars reads the expanded
        /// arrays afterwards.
        /// </summary>
        private static void InitVarsArray()
        {
            InitCommSpiVarsArray();
            InitCommI2cVarsArray();
            InitCommUartVarsArray();
        }

        /// <summary>
        /// Rebuilds CommSpiNames and CommSpiVarsTag with the 64 receive slots (read-only) and the
        /// 64 transmit slots (no flags, so plain assignment can write them) after the eight
        /// registers. PadLeft gives two-digit numbers, so i = 5 becomes SPIRX05.
        /// </summary>
        private static void InitCommSpiVarsArray()
        {
            //Adding command variables
            var TmpNames = new List<string>();
            TmpNames.AddRange(CommSpiNames);
            for (int i=0;i<CommSpiBufferSize;i++) TmpNames.Add("SPIRX" + i.ToString().PadLeft(2,'0'));
            for (int i=0;i<CommSpiBufferSize;i++) TmpNames.Add("SPITX" + i.ToString().PadLeft(2,'0'));
            CommSpiNames = TmpNames.ToArray();
        
            var TmpTags = new List<ushort>();
            TmpTags.AddRange(CommSpiVarsTag);
            for (int i=0;i<CommSpiBufferSize;i++) TmpTags.Add(VT_READONLY);
            for (int i=0;i<CommSpiBufferSize;i++) TmpTags.Add(VT_NONE);
            CommSpiVarsTag = TmpTags.ToArray();
        }

        /// <summary>
        /// Same expansion for I2C, producing I2CRX00..I2CRX63 and I2CTX00..I2CTX63 with the same
        /// tags.
        /// </summary>
        private static void InitCommI2cVarsArray()
        {
            //Adding command variables
            var TmpNames = new List<string>();
            TmpNames.AddRange(CommI2cNames);
            for (int i = 0; i < CommI2cBufferSize; i++) TmpNames.Add("I2CRX" + i.ToString().PadLeft(2, '0'));
            for (int i = 0; i < CommI2cBufferSize; i++) TmpNames.Add("I2CTX" + i.ToString().PadLeft(2, '0'));
            CommI2cNames = TmpNames.ToArray();

            var TmpTags = new List<ushort>();
            TmpTags.AddRange(CommI2cVarsTag);
            for (int i = 0; i < CommI2cBufferSize; i++) TmpTags.Add(VT_READONLY);
            for (int i = 0; i < CommI2cBufferSize; i++) TmpTags.Add(VT_NONE);
            CommI2cVarsTag = TmpTags.ToArray();
        }

        /// <summary>
        /// Same expansion for the UART, producing UARTRX00..UARTRX63 and UARTTX00..UARTTX63.
        /// </summary>
        private static void InitCommUartVarsArray()
        {
            //Adding command variables
            var TmpNames = new List<string>();
            TmpNames.AddRange(CommUartNames);
            for (int i=0;i<CommUartBufferSize;i++) TmpNames.Add("UARTRX" + i.ToString().PadLeft(2,'0'));
            for (int i=0;i<CommUartBufferSize;i++) TmpNames.Add("UARTTX" + i.ToString().PadLeft(2,'0'));
            CommUartNames = TmpNames.ToArray();
        
            var TmpTags = new List<ushort>();
            TmpTags.AddRange(CommUartVarsTag);
            for (int i=0;i<CommUartBufferSize;i++) TmpTags.Add(VT_READONLY);
            for (int i=0;i<CommUartBufferSize;i++) TmpTags.Add(VT_NONE);
            CommUartVarsTag = TmpTags.ToArray();
        }

        /// <summary>
        /// Appends the SPI, I2C and UART entries with id = group base + index and with VT_EXT_VAR
        /// added, so scripts reach them through the two-byte extended opcodes. SPIRX00 sits at
        /// index 8 and gets 0x1308, and SPITX00 sits at index 72 and gets 0x1348. Run before
        /// InitVarsArray, it would add only the eight registers per bus.
        /// </summary>
        static void AddBridgeVars(ref List<string> Names, ref List<ushort> Ids, ref List<ushort> Tags)
        {
            for (ushort i=0;i<CommSpiNames.Length;i++)
            {
                Names.Add(CommSpiNames[i]);
                Ids.Add((ushort)((ushort)CommSpiVars.GroupId + i));
                Tags.Add((ushort)(CommSpiVarsTag[i] | VT_EXT_VAR));
            }
            for (ushort i=0;i<CommI2cNames.Length;i++)
            {
                Names.Add(CommI2cNames[i]);
                Ids.Add((ushort)((ushort)CommI2cVars.GroupId + i));
                Tags.Add((ushort)(CommI2cVarsTag[i] | VT_EXT_VAR));
            }
            for (ushort i=0;i<CommUartNames.Length;i++)
            {
                Names.Add(CommUartNames[i]);
                Ids.Add((ushort)((ushort)CommUartVars.GroupId + i));
                Tags.Add((ushort)(CommUartVarsTag[i] | VT_EXT_VAR));
            }
        }
        #region Compiling routines

        #region Compiler
        /// <summary>
        /// Compiles aProg into a complete image or throws. BuildVarList must have run first,
        /// because the first step reads RunTimeVarsTag. Each call resets the parse state and the
        /// code, label and constant lists, so no image carries anything over from an earlier
        /// compile.
        /// </summary>
        public static byte[] Compile(string aProg)
        {
            ScriptLineCount = 0;
            Prog = aProg;
            cS = cP = 0;
            cS1 = -1;
            nP = Prog.Length;
            Code.Clear();
            Labels.Clear();
            Jumps.Clear();
            Const.Clear();
            // Removes the names declared with 'var' in the previous compile, which sit at the end
            // of the lists, so the same script compiles again without a 'Duplicated name' error.
            while (RunTimeVarsTag[RunTimeVarsTag.Count-1] == VT_USER_EXT)
            {
                RunTimeVarNames.RemoveAt(RunTimeVarNames.Count - 1);
                RunTimeVarsIds.RemoveAt(RunTimeVarsIds.Count - 1);
                RunTimeVarsTag.RemoveAt(RunTimeVarsTag.Count - 1);
            }
            LineNumber();
            Compile1();
            // Compile1 stops before the end of the text only when it meets END or ELSE outside any
            // block; LexId tells which of the two it was.
            if(cP < nP)
            {
                CompileError(LexId == ELSE_ID ? "Unexpected ELSE" : "Unexpected END", false);
            }
            ScriptLineCount = cS1;

            // Runs only after the whole text is parsed, because a goto may name a label that is
            // placed further down.
            CheckLabels();

            // Layout: a 32-byte header (a 4-byte checksum plus 14 shorts), the code, the jump
            // table aligned to 2, the constants aligned to 4, then the source text, with the total
            // rounded up to 4. For example, 45 code bytes put the jump table at 78; 3 labels end
            // it at 84; 2 constants put the source at 92; and 50 source characters give 142, which
            // rounds up to 144.
            int sCode = 32;
            int sJmp = sCode + Code.Count;
            // With integer division, (n + 1) / 2 * 2 rounds up to an even number: 77 becomes 78,
            // and 78 stays 78.
            sJmp = (sJmp + 1) / 2 * 2;
            int sConst = sJmp + Jumps.Count * 2;
            sConst = (sConst + 3) / 4 * 4;

            // ASCII yields one byte per character, so the copied length equals the aProg.Length
            // stored in the header; characters outside ASCII become '?'.
            var pAsciiCode = System.Text.Encoding.ASCII.GetBytes(aProg);

            // The source text starts right after the constants; only the end of the whole image is
            // padded.
            int sRez = sConst + Const.Count * 4;
            int sDatFlash = sRez + pAsciiCode.Length;
            sDatFlash = (sDatFlash + 3) / 4 * 4;

            // Header fields, in order: code offset and length, jump table offset and byte size,
            // constant offset and byte size, the total size twice, source offset and length, two
            // zeros, CompilerVersion and a final zero. Every field is 16 bits wide.
            short[] ParsArray = {   (short)sCode, (short)Code.Count, (short)sJmp, 
	                (short)(Jumps.Count * 2), (short)sConst, (short)(Const.Count * 4), 
                    (short)sDatFlash, (short)(sDatFlash), (short)sRez, (short)aProg.Length, 
                    0, 0, CompilerVersion, 0
                };


            // The buffer is sized to the rounded total, so the padding bytes between sections and
            // at the end stay zero.
            var ret = new byte[sDatFlash];
            // BlockCopy copies raw memory, so the header shorts, the jump entries and the floats
            // land in the platform's byte order, which is little-endian on x86 and x64.
            Buffer.BlockCopy(ParsArray, 0, ret, 4, 2 * ParsArray.Length);
            Buffer.BlockCopy(Code.ToArray(), 0, ret, sCode, Code.Count);
            Buffer.BlockCopy(Jumps.ToArray(), 0, ret, sJmp, 2 * Jumps.Count);
            Buffer.BlockCopy(Const.ToArray(), 0, ret, sConst, 4 * Const.Count);
            Buffer.BlockCopy(pAsciiCode, 0, ret, sRez, pAsciiCode.Length);
            // The checksum covers byte 4 up to the start of the source text: the header fields,
            // code, jump table and constants, but not the source or the final padding. The result
            // goes into bytes 0 to 3.
            uint CRC32 = Adler32(ret, 4, sRez - 4);
            Buffer.BlockCopy(BitConverter.GetBytes(CRC32), 0, ret, 0, 4);
            return ret;
        }

        /// <summary>
        /// Compiles statements one line at a time until the text ends or an END or ELSE word
        /// appears. At such a word it returns with LexId set, so the block routine that called it
        /// can finish the block. Block routines call it recursively for their bodies, so the
        /// recursion depth follows the nesting of the script.
        /// </summary>
        private static void Compile1()
        {
            LexId = 0;
            while(cP < nP)
            {
                SkipWhites();
                // A blank or comment-only line; LineEnd has already consumed its line break.
                if(LineEnd())
                {
                }
                else
                {
                    // GetWord also skips the blanks after the word, so both 'x=1' and 'x = 1'
                    // leave '=' as the next character.
                    Lex1 = GetWord();
                    if (cP < nP && Prog[cP] == '=')
                    {
                        Assignment(false);
                    }
                    else if (cP < nP && Prog[cP] == ':')
                    {
                        // A label marks the current code offset, which is the offset of the next
                        // instruction emitted.
                        DefineLabel(Lex1, (short)(Code.Count));
                        cP++;
                        SkipWhites();
                    }
                    else
                    {
                        int iCom = System.Array.IndexOf<string>(ControlWords, Lex1);
                        if (iCom >= 0)
                        {
                            // Maps the word's index in ControlWords to its *_ID constant.
                            LexId=(short)(IF_ID + iCom);
                            if (LexId == IF_ID) { Condition(); }
                            else if (LexId == FOR_ID) { ForLoop(); }
                            else if (LexId == WHILE_ID) { WhileLoop(); }
                            else if (LexId == GOTO_ID) { Goto(); }
                            else if (LexId == CALL_ID) { Call(); }
                            else if (LexId == RETURN_ID) { Return(); }
                            else if (LexId == VAR_ID) { VarDeclare(); }
                            else if (LexId == END_ID || LexId==ELSE_ID)
                            {
                                // Returns with the word consumed and LexId still set. The
                                // enclosing Condition, ForLoop or WhileLoop reads LexId, and at
                                // top level Compile reports the stray word.
                                return;
                            }
                            else if(LexId==SET_ID)
                            {
                                // The set statement reads its target name and then requires '='
                                // just as a plain assignment does.
                                Lex1 = GetWord();
                                if (cP >= nP || Prog[cP] != '=') CompileError("Illegal SET command", false);
                                Assignment(true);
                            }
                        }
                        else
                        {
                            iCom = System.Array.IndexOf<string>(Commands, Lex1);
                            
                            if (iCom >= 0)
                            {
                                if(ComTable[iCom].Function)
                                {
                                    CompileError("Function used out of expression", false);
                                }
                                LexId = (short)iCom;
                                Command(iCom);
                            }
                            else
                            {
                                CompileError("Illegal command", false);
                            }
                        }
                        // Cleared after each statement, so if the text ends inside a block, the
                        // caller finds LexId different from END_ID and reports the missing END.
                        LexId = 0;
                    }
                    // Every statement must be followed by a line break or the end of the text; a
                    // trailing // comment has already been skipped by the last SkipWhites.
                    if(!LineEnd()) CompileError("Extra characters in the end of line", false);
                }
            }
        }

        #region Compiler Primitives
        /// <summary>
        /// Returns true at the end of the text or at a line break. At a break it consumes the whole
        /// run of \r and \n characters and adds one to cS for each \n, so \r\n counts as one line
        /// and blank lines are counted. Otherwise it emits markers for the lines passed since the
        /// last marker and returns false, so using it as a check has side effects either way.
        /// </summary>
        static bool LineEnd()
        {
            if (cP >= nP) return true;
            if (Prog[cP] == '\n' || Prog[cP]=='\r') // Windows MAC and Linux 
            {
                do
                {
                    if (Prog[cP] == '\n') { cS++; }
                    cP++;
                } while (cP < nP && (Prog[cP] == '\n' || Prog[cP] == '\r'));
                return true;
            }
            else
            {
                // Reached whenever a line has content, so that line's markers come before its
                // first code.
                LineNumbers();
            }
            return false;
        }

        /// <summary>
        /// Skips spaces and tabs, then a // comment up to but not including the line break, so
        /// LineEnd still sees the break and counts the line.
        /// </summary>
        static void SkipWhites()
        {
            // Skip whitespaces and TAB
            while (cP < nP && (Prog[cP] == ' ' || Prog[cP] == '\t')) cP++;
            // Skip comments
            if(cP<nP-1 && Prog[cP]=='/' && Prog[cP+1]=='/')
            {
                while(cP<nP && Prog[cP] != '\n' && Prog[cP]!='\r') cP++;
            }

        }

        /// <summary>
        /// Reads letters, digits and underscores, and returns an empty string when none are
        /// present; callers treat that empty result as a non-match or an error.
        /// Char.IsLetterOrDigit also accepts non-ASCII letters.
        /// </summary>
        static string GetWord()
        {
            // Reads word
            int pBeg = cP;
            while (cP < nP && (Char.IsLetterOrDigit(Prog[cP]) || Prog[cP] == '_')) cP++;
            string S = Prog.Substring(pBeg, cP - pBeg);
            SkipWhites();
            return S;
        }

        /// <summary>
        /// Parses a literal at cP into a float. A decimal number may have a fraction and an
        /// exponent. 0x followed by hex digits is read as an integer value, so 0x1F gives 31.0. 0#
        /// followed by hex digits is taken as the float's bit pattern, so 0#3F800000 gives 1.0.
        /// </summary>
        static float GetNumber()
        {
            // Reads double format number
            if (cP >= nP || (!Char.IsDigit(Prog[cP]) && Prog[cP] != '-' 
                && Prog[cP] != '+')) CompileError("Number was expected", false);
            int cP0 = cP;
            // Consumes the first character, a digit or a sign; the hex test then looks back at it
            // through cP0.
            cP++;
            float V;
            if (cP < nP && Prog[cP0] == '0' && (Prog[cP] == 'x' || Prog[cP] == '#'))
            {
                char IntType = Prog[cP];
                cP++;
                cP0 = cP;
                if (cP >= nP || !IsHexDigit(Prog[cP])) CompileError("Number was expected", false);
                do
                {
                    cP++;
                } while (cP < nP && IsHexDigit(Prog[cP]));
                // Parsed as 64-bit, so up to 16 hex digits convert. In the 0x case the value
                // becomes the nearest float, which drops low bits of large integers: 0x1000001
                // gives 16777216.
                Int64[] iV = { Convert.ToInt64(Prog.Substring(cP0, cP - cP0), 16) };
                if (IntType == 'x')
                {
                    V = iV[0];
                }
                else
                {
                    float[] tmp = new float[1];

                    // Copies the Int64's first four bytes, which on little-endian hardware are its
                    // low 32 bits, into the float unchanged.
                    Buffer.BlockCopy(iV, 0, tmp, 0, 4);
                    V = tmp[0];
                }
            }
            else
            {
                while (cP < nP && Char.IsDigit(Prog[cP])) cP++;

                // Fractional part
                if (cP < nP && Prog[cP] == '.')
                {
                    cP++;
                    while (cP < nP && Char.IsDigit(Prog[cP])) cP++;
                }

                // Exponential part
                if (cP < nP && (Prog[cP] == 'e' || Prog[cP] == 'E'))
                {
                    cP++;
                    if (cP < nP && (Prog[cP] == '+' || Prog[cP] == '-')) cP++;
                    while (cP < nP && Char.IsDigit(Prog[cP])) cP++;
                }
                // The invariant culture makes '.' the decimal separator whatever the machine's
                // locale, so '-1.5e3' always gives -1500.
                V = Convert.ToSingle(Prog.Substring(cP0, cP - cP0),
                    CultureInfo.InvariantCulture);
            }
            SkipWhites();
            return V;
        }

        public static bool IsHexDigit(char C)
        {
            if (Char.IsDigit(C)) return true;
            if (C >= 'A' && C <= 'F') return true;
            if (C >= 'a' && C <= 'f') return true;
            return false;
        }

        /// <summary>
        /// Maps a word to its command index (0..31) or its control word id (1000..1011), or to -1;
        /// the two ranges cannot overlap.
        /// </summary>
        static int FindCom(string S)
        {
            // Search commands and control words
            int iCom = System.Array.IndexOf<string>(Commands, S);
            if (iCom >= 0) return iCom;
            iCom = System.Array.IndexOf<string>(ControlWords, S);
            if (iCom >= 0) return iCom + IF_ID;
            return -1;
        }

        /// <summary>
        /// Returns the id stored for a name in the run-time lists, or 0xFFFF (the cast of -1) when
        /// the name is absent, which is the value callers compare against. The match is exact and
        /// takes the first entry found.
        /// </summary>
        static UInt16 FindVar(string S)
        {
            // Search built-in variable and returns its Id code
            int i = RunTimeVarNames.IndexOf(S);
            if (i == -1) return (ushort)i;
            else return RunTimeVarsIds[i];
        }

        /// <summary>
        /// Looks up a tag by id. An unknown id yields VT_NONE, and any tag with the VT_USER bit is
        /// reduced to plain VT_USER. V0..V19 therefore lose their VT_FLASH bit here, and with it
        /// any chance of passing the VT_SET check in Assignment.
        /// </summary>
        public static ushort GetVarTag(ushort idx)
        {
            int index = RunTimeVarsIds.IndexOf(idx);
            if (index == -1) return VT_NONE;
            else if ((RunTimeVarsTag[index] & VT_USER) == VT_USER) return VT_USER;
            else return RunTimeVarsTag[index];
        }

        /// <summary>
        /// Tests whether any bit of F is set in the static table tag of id V, without using the
        /// run-time lists. System ids index VarsTag directly. Ids from GTMP up to the SPI group
        /// index GyroVarsTag by V - GTMP. Every other id returns false. For example, CheckVarTag(0,
        /// VT_POS) is true, because POS is id 0.
        /// </summary>
        public static bool CheckVarTag(ushort V, ushort F)
        {
            if(V>=0 && V < (ushort)Vars.nSystemVars)
                return (VarsTag[V] & F) != VT_NONE;
            if(V >= (ushort)GyroVars.GTMP && V < (ushort)CommSpiVars.GroupId)
            {
                return (GyroVarsTag[V-(ushort)GyroVars.GTMP] & F) != VT_NONE;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Emits code that pushes exactly nArgs values and then calls the command. The first
        /// argument needs no comma and later ones do. A quoted string is allowed only as the first
        /// argument; it is embedded inline and not counted. Missing optional arguments push NaN.
        /// For example, 'home 5' pushes 5 and three NaNs, then emits CallSystem 2, Pop 4.
        /// </summary>
        static void Command(int iCom)
        {
            // Compiles command or procedure
            int nArgs = ComTable[iCom].nArgs;
            int nStrings = 0;
            for (int i = 0; i < nArgs; i++)
            {
                // Compile command args
                if (cP < nP && Prog[cP] == ',')
                {
                    cP++;
                    Expression();
                }
                else
                {
                    // The first slot is compiled unless the line ends right after the command
                    // word; anything else in that position, a string or an expression, becomes the
                    // first argument.
                    if (i == 0 && cP < nP && Prog[cP] != '\r' && Prog[cP] != '\n')
                    {
                        if (Prog[cP] == '"')
                        {
                            var S = GetString();
                            if (S != null)
                            {
                                nStrings++;
                                // The string's length is written as one byte, so "Pos" becomes
                                // Skip, 3, 'P', 'o', 's'.
                                Code.Add((byte)IMC.Skip);
                                Code.Add((byte)S.Length);
                                for(int q=0;q<S.Length;q++) Code.Add((byte)S[q]);
                            }
                            SkipWhites();
                        }
                        else
                        {
                            Expression();
                        }
                    }
                    else
                    {
                        // A mandatory argument that is missing is an error, and a missing later
                        // one pushes NaN. float.Equals treats NaN as equal to NaN, so every
                        // placeholder shares one constant slot.
                        if (i < ComTable[iCom].nMandatoryArgs)
                        {
                            CompileError("Missed argument(s)", false);
                        }
                        else
                        {
                            PushConst(float.NaN);
                        }
                    }
                }
            }
            Code.Add((byte)IMC.CallSystem);
            Code.Add((byte)iCom);
            Code.Add((ComTable[iCom].Function) ? (byte)IMC.DiscardFunctionArgs :(byte)IMC.Pop);
            // Strings are inline data, not stack values, so they are left out of the count. 'log
            // "Pos", POS' pushes POS plus nine NaNs and ends with Pop 10.
            Code.Add((byte)(nArgs - nStrings));
        }

        /// <summary>
        /// Compiles 'name = expression', or a set statement when Set is true, with the name in Lex1
        /// and cP on the '='. It checks write rights from the tag, compiles the right-hand side,
        /// then emits the store that matches the tag. For example, 'set FPOS = 0' passes the VT_SET
        /// check and ends with SetAxVar 181 and operand 9, while 'FPOS = 0' fails as read-only.
        /// </summary>
        static void Assignment(bool Set)
        {
            // Compiles variable assignment
            AssignVar = FindVar(Lex1);
            // A statement that starts with an unknown word followed by '=' ends up here, hence the
            // 'Illegal command' message.
            if (AssignVar == 0xFFFF) CompileError("Illegal command",false);
            var VarTag = GetVarTag(AssignVar);
            if (Set)
            {
                if ((VarTag & VT_SET) == VT_NONE) CompileError("SET cannot be used with this variable", false);    
            }
            else
            {
                if ((VarTag & VT_READONLY) != VT_NONE)
                    CompileError("Assignment to read-only variable", false);
            }
            // Skips the '=', whose presence Compile1 or the set branch has already checked.
            cP++;

            Expression();
            // For system variables it starts from PopIo, PopAna or PopVar, or from SetVar for the
            // set statement, and then adds the same offsets as Term. A plain write to S_HOME (id
            // 93, VT_AXIS and VT_FLAG) gives PopVar 160 + 4 + 1 = PopAxFlag 165.
            if ((VarTag & VT_SYSTEM) != VT_NONE)
            {
                byte AssignType1 = !Set ?
                    (((VarTag & VT_DIO) != VT_NONE) ? (byte)IMC.PopIo : 
                    (((VarTag & VT_AIO) != VT_NONE) ? (byte)IMC.PopAna : (byte)IMC.PopVar)) : 
                    (byte)IMC.SetVar;
                // INT16 is tested before FLAG, so only one of +2 and +4 applies; AXIS then adds 1
                // on top.
                if ((VarTag & VT_INT16) != VT_NONE) AssignType1 += 2;
                else if ((VarTag & VT_FLAG) != VT_NONE) AssignType1 += 4;
                if ((VarTag & VT_AXIS) != VT_NONE) AssignType1++;
                Code.Add(AssignType1);
                // Only the low byte of the id is written, which is enough for ids below
                // nSystemVars.
                Code.Add((byte)AssignVar);
            }
            else if ((VarTag & VT_USER) != VT_NONE)
            {
                // For V0..V19 the operand is the offset from UserVars, so V3 (id 1003) gives 3.
                Code.Add((byte)IMC.PopUserVar);
                Code.Add((byte)(AssignVar - (ushort)Vars.UserVars));
            }
            else if ((VarTag & VT_USER_EXT) != VT_NONE)
            {
                // For names declared with 'var' the operand is the offset from 0x700, in the range
                // 0..255.
                Code.Add((byte)IMC.PopUserVarExt);
                Code.Add((byte)(AssignVar - (ushort)Vars.UserVarsExt));
            }
            else if((VarTag & VT_EXT_VAR) != VT_NONE)
            {
                // Extended ids take two operand bytes, high byte first, so a write to SPITX00
                // (0x1348) emits PopExtVar, 0x13, 0x48.
                var AssignType1 = (Set) ? (byte)IMC.SetExtVar : (byte)IMC.PopExtVar;
                if ((VarTag & VT_AXIS) != VT_NONE) AssignType1++;
                Code.Add(AssignType1);
                Code.Add((byte)(AssignVar>>8));
                Code.Add((byte)(AssignVar));
            }
        }

        /// <summary>
        /// Emits the condition, If jumping to the else label, the then-body, optionally IfElse
        /// jumping to the end label followed by the else-body, and finally IfEnd. Both jump targets
        /// start as anonymous labels at -1 and are filled in once the body lengths are known. Beg
        /// keeps the IF line, so a missing END is reported there rather than at the end of the
        /// text.
        /// </summary>
        static void Condition()
        {
            // Implements IF-ELSE-END condition 
            int Beg = cS;
            Expression();

            // Generate conditional jump
            int pElse = DefineLabel(null, -1);
            Code.Add((byte)IMC.If);
            Code.Add((byte)pElse);

            if (!LineEnd())
                CompileError("Extra characters in the end of line", false);

            Compile1();
            // The nested Compile1 stopped at ELSE, so the else branch is compiled next, and END is
            // required after it.
            if (LexId == ELSE_ID)
            {
                if (!LineEnd())
                    CompileError("Extra characters in the end of line", false);
                int pEnd = DefineLabel(null, -1);
                Code.Add((byte)IMC.IfElse);
                Code.Add((byte)pEnd);

                // Fix jump address
                DefineLabel(Labels[pElse], (short)Code.Count);
                // The else label was just set to the offset right after the IfElse instruction, so
                // a false condition jumps past that jump into this branch.
                Compile1();
                // The end label, like the else label in the no-ELSE case, points at the IfEnd
                // emitted next.
                DefineLabel(Labels[pEnd], (short)Code.Count);
            }
            else
            {
                // Fix jump address
                DefineLabel(Labels[pElse], (short)Code.Count);
            }
            Code.Add((byte)IMC.IfEnd);
            // A second ELSE or the end of the text also lands here, because LexId is then ELSE_ID
            // or 0.
            if (LexId != END_ID)
            {
                cS = Beg;
                CompileError("IF without END", false);
            }
        }

        /// <summary>
        /// Compiles 'for Vn = start to limit [step s]', where Vn is one of V0..V19. The emitted
        /// order is: start, For n, the loop label, limit, ForTo to exit, body, a line marker and
        /// the step, ForStep n, ForEnd back to the loop label, the exit label. The limit sits after
        /// the loop label, so it is evaluated on every pass. The step is read from the FOR line but
        /// emitted after the body.
        /// </summary>
        static void ForLoop()
        {
            int Beg = cS;
            // Compile assignment
            Lex1 = GetWord();
            if (LineEnd() || Prog[cP] != '=')
                CompileError("'=' expected", false);
            Vars Var = (Vars)FindVar(Lex1);
            // An unknown name yields 0xFFFF, which lies above this range, so it fails with the
            // same message.
            if (Var < Vars.UserVars || Var >= Vars.UserVars + (ushort)Vars.nUserVars)
                CompileError("Only variables V0-V19 can be used in FOR operator", false);


            cP++;
            Expression();
            Code.Add((byte)IMC.For);
            // The operand is the V index, so V1 (id 1001) gives 1.
            Code.Add((byte)(Var - Vars.UserVars));

            // Compile TO
            if (GetWord() != "to")
                CompileError("FOR loop without TO", false);

            // Define start address
            int iStart = DefineLabel(null, (short)Code.Count);
            int iExit = DefineLabel(null, -1);

            Expression();
            Code.Add((byte)IMC.ForTo);
            Code.Add((byte)iExit);

            // Discard generated code destined for step 
            var OldCode = Code;
            // The step code is built in a scratch list and appended after the body; its constants
            // still go into the shared Const pool.
            Code=new List<byte>();
            
            // The scratch code starts with a marker for the FOR line, so the step code that runs
            // at the end of each pass reports that line. cS1 is set to the FOR line here, so the
            // body's markers start at the following line.
            LineNumber();
            
            // Compile STEP
            if (GetWord() == "step")
            {
                Expression();
            }
            else
            {
                // With no step clause the step is the constant 1.0.
                PushConst(1.0f);
            }

            // Save generated code destined for step 
            var StepCode = Code;
            
            // Restore main code buffer
            Code = OldCode;
               
            if (!LineEnd())
                CompileError("Extra characters in the end of line", false);
            // Compile loop body
            Compile1();
            if (LexId != END_ID)
            {
                cS = Beg;
                CompileError("FOR loop without END", false);
            }

            // Insert code destined for step
            Code.AddRange(StepCode);
            Code.Add((byte)IMC.ForStep);
            Code.Add((byte)(Var - Vars.UserVars));
            Code.Add((byte)IMC.ForEnd);
            Code.Add((byte)iStart);

            // Fix jump address
            DefineLabel(iExit, (short)Code.Count);
        }

        /// <summary>
        /// Emits the start label, the condition, While jumping to exit, the body, WhileEnd jumping
        /// back to start, and the exit label. The start label sits before the condition, so the
        /// condition is evaluated again on every pass.
        /// </summary>
        static void WhileLoop()
        {
            int Beg = cS;
            int iStart = DefineLabel(null, (short)Code.Count);
            int iExit = DefineLabel(null, -1);
            Expression();
            // Cjumping to after loop
            Code.Add((byte)IMC.While);
            Code.Add((byte)iExit);
            
            if (!LineEnd())
                CompileError("Extra characters in the end of line", false);

            Compile1();
            if (LexId != END_ID)
            {
                cS = Beg;
                CompileError("WHILE loop without END", false);
            }

            Code.Add((byte)IMC.WhileEnd);
            Code.Add((byte)iStart);

            // Fix jump address
            DefineLabel(iExit, (short)Code.Count);
        }

        /// <summary>
        /// A name not seen before is registered with -1. A later 'name:' fills in its address, and
        /// CheckLabels reports any name that is never placed.
        /// </summary>
        static void Goto()
        {
            var L1 = GetWord();
            int pLabel = Labels.IndexOf(L1);
            if (pLabel == -1) pLabel = DefineLabel(L1, -1);
            Code.Add((byte)IMC.Branch);
            Code.Add((byte)pLabel);
        }

        /// <summary>
        /// Same label handling as Goto but emits opCall; one label can serve as both a goto target
        /// and a call target.
        /// </summary>
        static void Call()
        {
            var L1 = GetWord();
            int pLabel = Labels.IndexOf(L1);
            if (pLabel == -1) pLabel = DefineLabel(L1, -1);
            Code.Add((byte)IMC.opCall);
            Code.Add((byte)pLabel);
        }

        /// <summary>
        /// Takes no operand and no expression.
        /// </summary>
        static void Return()
        {
            Code.Add((byte)IMC.opReturn);
        }

        /// <summary>
        /// Registers a script variable named by 'var name'. It emits no code, and because parsing
        /// is single-pass the name can be used only on lines after the declaration. Ids count up
        /// from 0x700: the first declared name gets 0x700, each later one gets the last id + 1, and
        /// the 257th fails.
        /// </summary>
        static void VarDeclare()
        {
            // Get variable name 
            var VN = GetWord();
            // Check for forbidden names
            if (System.Array.IndexOf<string>(Commands, VN) >= 0
                || (System.Array.IndexOf<string>(ControlWords, VN) >= 0))
                CompileError("Predefined word cannot be used as variable name", false);
            // Check for redefiniiion
            if (RunTimeVarNames.IndexOf(VN) >= 0)
                CompileError("Duplicated name", false);
            // Skip separating whites
            SkipWhites();

            // Calculate variable Id and number 
            int VarId = RunTimeVarsTag[RunTimeVarsTag.Count - 1] == VT_USER_EXT
                ? (int)RunTimeVarsIds[RunTimeVarsIds.Count - 1] + 1
                : (int)Vars.UserVarsExt;
            // Offsets up to 0xFF are allowed, because the offset must fit the one-byte operand of
            // PushUserVarExt and PopUserVarExt.
            if (VarId - (int)Vars.UserVarsExt > 0xFF)
                CompileError("More than 256 user variables defined", false);

            RunTimeVarNames.Add(VN);
            RunTimeVarsIds.Add((ushort)VarId);
            RunTimeVarsTag.Add(VT_USER_EXT);
        }

        /// <summary>
        /// Lowest precedence level: &amp;, | and ^, grouped left to right. From low to high the
        /// levels are bitwise, comparison and shift, + and -, *, / and %, then sign and
        /// parentheses, then single terms. Each level compiles its left operand, then for each
        /// operator compiles the right operand followed by the opcode. The result is postfix code,
        /// so 'a + b * 2' gives a, b, 2, OpMul, OpAdd.
        /// </summary>
        static void Expression()
        {
            // Hierarchy of expression calculation routines
            Expression1();
            while (true)
            {

                // At the end of the text a blank stands in for the next character, so the loop
                // ends without reading past Prog.
                char C = cP < nP ? Prog[cP] : ' ';
                byte op = (C == '&') ? (byte)IMC.OpAnd : (C == '|') ? (byte)IMC.OpOr
                    : (C == '^') ? (byte)IMC.OpXor : (byte)0;
                if (op == 0) break;
                cP++;
                Expression1();
                Code.Add(op);
            }
        }

        /// <summary>
        /// Comparisons and shifts share one level and group left to right, so '1 &lt;&lt; 2 = 4'
        /// compiles as (1 &lt;&lt; 2) = 4. Here '=' means equality; an assignment is only
        /// recognised at the start of a statement.
        /// </summary>
        static void Expression1()
        {
            Expression2();
            while (true)
            {
                var C = cP < nP ? Prog[cP] : ' ';
                byte op = (C == '=') ? (byte)IMC.OpEqu : (C == '<') ? (byte)IMC.OpLess : 
                    (C == '>') ? (byte)IMC.OpMore : (byte)0;
                if (op == 0) break;
                cP++;
                // Recognises the two-character operators <>, <=, <<, >= and >>; a single < or >
                // stays a comparison.
                C = cP < nP ? Prog[cP] : ' ';
                if (op == (byte)IMC.OpLess)
                {
                    if (C == '>') { op = (byte)IMC.OpNequ; cP++; }
                    else if (C == '=') { op = (byte)IMC.OpLessEqu; cP++; }
                    else if (C == '<') { op = (byte)IMC.OpShiftLeft; cP++; }
                }
                else if (op == (byte)IMC.OpMore)
                {
                    if (C == '=') { op = (byte)IMC.OpMoreEqu; cP++; }
                    else if (C == '>') { op = (byte)IMC.OpShiftRight; cP++; }
                }
                Expression2();
                Code.Add(op);
            }
        }

        /// <summary>
        /// Addition and subtraction, grouped left to right; 'a - b - c' compiles as (a - b) - c.
        /// </summary>
        static void Expression2()
        {
            Expression3();
            while (true)
            {
                char C = cP < nP ? Prog[cP] : ' ';
                byte op = (C == '+') ? (byte)IMC.OpAdd : (C == '-') ?
                    (byte)IMC.OpSub : (byte)0;
                if (op == 0) break;
                cP++;
                Expression3();
                Code.Add(op);
            }
        }

        /// <summary>
        /// Multiplication, division and remainder, binding tighter than + and -.
        /// </summary>
        static void Expression3()
        {
            Expression4();
            while (true)
            {
                char C = cP < nP ? Prog[cP] : ' ';
                byte op = (C == '*') ? (byte)IMC.OpMul : (C == '/') ? (byte)IMC.OpDiv
                    : (C == '%') ? (byte)IMC.OpRemainder : (byte)0;
                if (op == 0) break;
                cP++;
                Expression4();
                Code.Add(op);
            }
        }

        /// <summary>
        /// Handles a leading sign and parentheses, and skips blanks before and after, which lets
        /// the outer levels read operator characters directly. A '-' compiles its operand and then
        /// OpMinus, so '-5' becomes PushConst 5, OpMinus; a '+' emits nothing.
        /// </summary>
        static void Expression4()
        {
            SkipWhites();
            if (cP >= nP) CompileError("Unexpected end of line within expression", false);

            char C = Prog[cP];
            if (C == '+' || C == '-')
            {
                // Check if sign is unary
                cP++;
                SkipWhites();
                // Term rather than Expression4 follows the sign, so '-(a)' fails with 'Illegal
                // term in expression'.
                Term();
                if (C == '-') // unary minus invertsign
                {
                    Code.Add((byte)IMC.OpMinus);
                }
            }
            else if (C == '(')
            {
                cP++;
                Expression();
                // The ')' must be on the same line: LineEnd returns true at a line break, so
                // parentheses cannot span lines.
                if (LineEnd() || Prog[cP] != ')') CompileError("Unpaired ()", false);
                cP++;
            }
            else
            {
                Term();
            }
            SkipWhites();
        }

        /// <summary>
        /// Compiles a single operand. A number becomes PushConst. A function call becomes its
        /// argument code plus CallSystem. A variable becomes the push opcode chosen from its tag,
        /// mirroring the stores chosen in Assignment.
        /// </summary>
        static void Term()
        {
            // Compiles variables and numbers
            if (Char.IsDigit(Prog[cP]) || Prog[cP] == '-' || Prog[cP] == '+')
            {
                float X = GetNumber();
                PushConst(X);
            }
            else
            {
                string S = GetWord();
                if (S == "") CompileError("Illegal term in expression", false);
                UInt16 VarId = FindVar(S);
                // The word is not a variable, so it must be a function from ComTable; a
                // statement-only command gives 'Unknown variable name'.
                if (VarId == 0xFFFF)
                {
                    int iCom = System.Array.IndexOf<string>(Commands, S);
                    if (iCom >= 0 && ComTable[iCom].Function)
                    {
                        // Parentheses are opional if command has no arguments
                        if (LineEnd() || Prog[cP] != '(')
                            CompileError("'(' expected", false);
                        // The '(' is required even when the function takes no arguments, as in
                        // rand().
                        cP++;
                        // Command stops at ')' because it is neither a comma nor a line end: the
                        // first slot is parsed as an expression, and later slots receive NaN. For
                        // example, getvar(POS) pushes POS and one NaN.
                        Command(iCom);
                        if (LineEnd() || Prog[cP] != ')') CompileError("Unpaired ()", false);
                        cP++;
                    }
                    else
                    {
                        CompileError("Unknown variable name", false);
                    }
                }
                else
                {
                    // Get variable address type
                    var VarTag = GetVarTag(VarId);
                    // AIN0 (id 30, VT_AIO, read-only) gives PushAna 147, 30. S_MOVE (id 90,
                    // VT_AXIS and VT_FLAG) gives PushVar 140 + 4 + 1 = PushAxFlag 145, 90.
                    if ((VarTag & VT_SYSTEM) != VT_NONE)
                    {
                        byte AddType = ((VarTag & VT_DIO) != VT_NONE) ? (byte)IMC.PushIo :
                            (((VarTag & VT_AIO) != VT_NONE) ? (byte)IMC.PushAna : (byte)IMC.PushVar);
                        if ((VarTag & VT_INT16) != VT_NONE)
                        {
                            AddType += 2; 
                        }
                        else if((VarTag & VT_FLAG) != VT_NONE)
                        {
                            AddType += 4;
                        }
                        if ((VarTag & VT_AXIS) != VT_NONE) AddType++;
                        Code.Add(AddType);
                        Code.Add((byte)VarId);
                    }
                    else if ((VarTag & VT_USER) != VT_NONE)
                    {
                        // For V0..V19 the operand is the offset from UserVars, as in the matching
                        // store.
                        Code.Add((byte)IMC.PushUserVar);
                        Code.Add((byte)(VarId - (ushort)Vars.UserVars));
                    }
                    else if ((VarTag & VT_USER_EXT) != VT_NONE)
                    {
                        Code.Add((byte)IMC.PushUserVarExt);
                        Code.Add((byte)(VarId - (ushort)Vars.UserVarsExt));
                    }
                    else if ((VarTag & VT_EXT_VAR) != VT_NONE)
                    {
                        // Extended ids take two operand bytes, so GTMP (0x1100) gives PushExtVar
                        // 150, 0x11, 0x00; per-axis entries use PushAxExtVar 151.
                        var AddType = (byte)IMC.PushExtVar;
                        if ((VarTag & VT_AXIS) != VT_NONE) AddType++;
                        Code.Add(AddType);
                        Code.Add((byte)(VarId>>8));
                        Code.Add((byte)(VarId));
                    }
                }
            }
        }
        #endregion

        #region Misc subroutines
        /// <summary>
        /// Emits a marker for the current line and sets cS1 to that line, recording it as covered.
        /// With cS = 0 it emits 240, 1.
        /// </summary>
        static void LineNumber()
        {
            // Generates command 'SetLine'
            var CLine = cS + 1;
            Code.Add((byte)((byte)IMC.Line0 + (CLine >> 8)));
            Code.Add((byte)(CLine & 0xFF));
            cS1 = cS;
        }

        static void LineNumbers()
        {
            // Generates command 'SetLine'
            for(;cS1<cS;cS1++)
            {
                var CLine = cS1 + 2;
                Code.Add((byte)((byte)IMC.Line0 + (CLine >> 8)));
                Code.Add((byte)(CLine & 0xFF));
            }
        }

        /// <summary>
        /// Reuses an existing slot when an equal float is already pooled, so 'x = 2 + 2' stores 2
        /// once and emits PushConst 0 twice. The index is written as one byte.
        /// </summary>
        static void PushConst(float C)
        {
            // Generates command 'Push const'
            int j = Const.IndexOf(C);
            if (j < 0)
            {
                j = Const.Count;
                Const.Add(C);
            }
            Code.Add((byte)IMC.PushConst);
            Code.Add((byte)j);
        }

        /// <summary>
        /// Called with cP on the opening quote. It reads up to the closing quote on the same line
        /// and leaves cP just after it. There are no escape sequences, so a string cannot contain a
        /// quote.
        /// </summary>
        static string GetString()
        {
            // Read quoted string without escape sequences  
            var pS = ++cP;
            while (cP < nP && Prog[cP] != '"' && Prog[cP] != '\n' && Prog[cP] != '\r')
                cP++;

            if (cP >= nP || Prog[cP] != '"') CompileError("String not terminated",false);
            var Len = cP++ - pS;
            return Prog.Substring(pS, Len);
        }

        /// <summary>
        /// Adds or updates a label and returns its index in Labels and Jumps. Addr -1 registers a
        /// reference without an address, Addr &gt;= 0 places the label, and placing a label that is
        /// already placed is an error. A null name creates a fresh anonymous $$$Ln label. User
        /// names cannot start with '$' because GetWord reads only letters, digits and underscores,
        /// so the two kinds never collide.
        /// </summary>
        static int DefineLabel(string L, short Addr)
        {
            // Define lable (or goto label)
            // Calling with Addr=-1 defines goto label
            int ind;
            if (L == null)
            {
                // No label specified for anonymous jump to be passed
                // to Skip, Branch, If, for instructions
                L = "$$$L" + (++AutoLabel).ToString(CultureInfo.InvariantCulture);
                ind = -1; // Prohibition to write label to existing anonymous space
            }
            else
            {
                ind = Labels.IndexOf(L);
            }

            if (ind >= 0)
            {
                // A goto to a label that is already placed passes -1 and leaves its address
                // unchanged.
                if (Jumps[ind] >= 0 && Addr >= 0) CompileError("Duplicated label", false);
                if (Addr >= 0)
                {
                    Jumps[ind] = Addr;
                }
            }
            else
            {
                // A user label must start with a letter, so '1st:' fails here.
                if (L[0] != '$' && !Char.IsLetter(L[0])) CompileError("Wrong label format", false);
                ind = Labels.Count;
                Labels.Add(L);
                Jumps.Add(Addr);
            }
            return ind;
        }

        /// <summary>
        /// Sets the address of a known index directly, skipping the duplicate check; the loops use
        /// it for their exit labels.
        /// </summary>
        static int DefineLabel(int Ind, short Addr)
        {
            // Define lable (or goto label)
            Jumps[Ind] = Addr;
            return Ind;
        }

        /// <summary>
        /// Reports the first label still at -1, one used by goto or call but never placed. The
        /// error carries no line number, because the line of the reference is not recorded.
        /// </summary>
        static void CheckLabels()
        {
            // Check if all goto labels  defined
            for (int i = 0; i < Labels.Count; i++)
            {
                if (Jumps[i] < 0) CompileError("Undefined label " + Labels[i],true);
            }
        }

        /// <summary>
        /// Answers for the labels of the most recent compile: true only when the name was placed
        /// with 'name:'.
        /// </summary>
        public static bool IsLabel(string s)
        {
            var id=Labels.IndexOf(s);
            return (id >= 0) && Jumps[id] >= 0;
        }

        /// <summary>
        /// Adler-32 over Count bytes starting at Offset. A starts at 1 and accumulates the bytes, B
        /// accumulates the running A, both modulo 65521, and the result is B &lt;&lt; 16 | A. A
        /// single subtraction suffices because each new sum stays below twice the modulus. For
        /// example, one byte of value 1 gives A = 2, B = 2 and the result 0x00020002.
        /// </summary>
        public static uint Adler32(byte[] Code, int Offset, int Count)
        {
            uint A = 1;
            uint B = 0;

            for (int i = Offset; i < Offset + Count; i++)
            {
                A = A + Code[i];
                if (A >= 65521) A -= 65521;
                B = B + A;
                if (B >= 65521) B -= 65521;
            }
            return (B << 16) | A;
        }

        static void CompileError(string Mes, bool Noline=false)
        {
            if (Noline)
            {
                throw new Exception(Mes);
            }
            else
            {
                var RetExp = new Exception(Mes + " in line "
                    + (cS + 1).ToString(CultureInfo.InvariantCulture));
                RetExp.Data.Add("Line", cS + 1);
                throw RetExp;
            }
        }
        #endregion
        #endregion
        
        #region Class interface functions
        /// <summary>
        /// Filters the run-time lists. An entry is kept when its tag has every bit of FilterInclude
        /// and none of FilterExclude, and FilterInclude = VT_NONE keeps everything. For example,
        /// including VT_AXIS and VT_FLASH while excluding VT_READONLY keeps KP and drops POSOFFS.
        /// Names declared with 'var' in the last compile stay in the lists until the next Compile.
        /// </summary>
        public static void GetVarList(out string[] aNames, out UInt16[] aIds,
            UInt16 Options, UInt16 FilterInclude, UInt16 FilterExclude=VT_NONE)
        {
            var ret = new List<string>();
            var ret1 = new List<UInt16>();
            for (int i = 0; i < RunTimeVarNames.Count; i++)
            {
                if ((RunTimeVarsTag[i] & FilterInclude) == FilterInclude
                    && (RunTimeVarsTag[i] & FilterExclude) == VT_NONE)
                {
                    ret.Add(RunTimeVarNames[i]);
                    ret1.Add(RunTimeVarsIds[i]);
                }
            }
            aNames = ret.ToArray();
            aIds = ret1.ToArray();
            if ((Options & GVL_SORT) !=0 )
                Array.Sort(aNames,aIds);
            // Added after sorting, so the 'None' choice always comes first; its id 0xFFFF equals
            // FindVar's not-found value.
            if ((Options & GVL_NONE) !=0 ) 
            {
                // Add a "none" choice into the list
                var pts = new string[aNames.Length + 1];
                Array.Copy(aNames, 0, pts, 1, aNames.Length);
                pts[0] = "None";
                aNames = pts;
                // the same for ids
                var idt = new ushort[aIds.Length + 1];
                Array.Copy(aIds,0,idt,1,aIds.Length);
                idt[0] = 0xFFFF;
                aIds = idt;
            }
        }
        /// <summary>
        /// Builds the name, id and tag lists that scripts compile against, installs them as the
        /// run-time lists, and returns copies of the names and ids. The order is: the optional
        /// placeholder, the built-in variables with id = index, optional V0..V19, the servo
        /// presets, then the optional NG, gyro and bus registers. Calling it again replaces the
        /// lists, which also drops any names declared by scripts.
        /// </summary>
        public static void BuildVarList(out string[] outNames, out UInt16[] outIds, UInt16 Options)
        {
            // Must run before AddBridgeVars, which reads the expanded bus arrays.
            CompilerCreateInstance();

            // Rebuild lists for preset vars providing choice in the multiaxis mode
            int AllocCount = varNames.Length;
            if ((Options & GVL_NONE)!=0) AllocCount++;
            if ((Options & GVL_USER)!=0) AllocCount+= (int)Vars.nUserVars;
            if ((Options & GVL_NG58)!=0) 
            {
                AllocCount += nG58VarNames.Length;
            }
            if ((Options & GVL_GYRO)!=0) 
            {
                AllocCount += GyroNames.Length;
            }
            AllocCount += ServoPresetNames.Length;
            var names = new List<string>(AllocCount);
            var ids = new List<ushort>(AllocCount);
            var tags = new List<ushort>();
            if ((Options & GVL_NONE)!=0) 
            {
                names.Add(" ");
                ids.Add(0xFFFF);
                tags.Add(VT_NONE);
            }
            for (UInt16 i = 0; i < varNames.Length; i++)
            {
                names.Add(varNames[i]);
                ids.Add(i);
                // VT_SYSTEM routes these entries through the one-byte system opcodes in Assignment
                // and Term.
                tags.Add((ushort)(VarsTag[i] | VT_SYSTEM));
            }

            if ((Options & GVL_USER)!=0)
            {
                for (UInt16 i = 0; i < (ushort)Vars.nUserVars; i++)
                {
                    names.Add("V" + i.ToString());
                    ids.Add((UInt16)(Vars.UserVars + i));
                    // Through the VT_USER bit, GetVarTag returns VT_USER for these, which selects
                    // PushUserVar and PopUserVar.
                    tags.Add(VT_FLASH | VT_USER);
                }
            }

            // Presets are added whatever Options holds.
            for (UInt16 i = 0; i < (UInt16)ServoPresetNames.Length; i++)
            {
                names.Add(ServoPresetNames[i]);
                ids.Add((UInt16)((UInt16)ServoPresetVars.PRIDX + i));
                tags.Add((ushort)(ServoPresetTag[i] | VT_EXT_VAR));
            }

            if ((Options & GVL_NG58)!=0)
            {
                for (UInt16 i = 0; i < (UInt16)nG58VarNames.Length; i++)
                {
                    names.Add(nG58VarNames[i]);
                    // GVL_SORT is 0x1000, the same value as nG58Vars.GroupId, so NG_OPMODE gets
                    // 0x1000 and NG_POSBQB2 gets 0x1006.
                    ids.Add((UInt16)(GVL_SORT + i));
                    tags.Add((ushort)(nG58VarsTag[i] | VT_EXT_VAR));
                }
            }
            
            if ((Options & GVL_GYRO)!=0)
            {
                for (UInt16 i = 0; i < (UInt16)GyroNames.Length; i++)
                {
                    names.Add(GyroNames[i]);
                    ids.Add((UInt16)((UInt16)GyroVars.GTMP + i));
                    tags.Add((ushort)(GyroVarsTag[i] | VT_EXT_VAR));
                }
            }

            // Optional bus registers, added last so that their ids come from their own group bases
            // rather than from positions in the lists.
            if ((Options & GVL_BRGE)!=0) AddBridgeVars(ref names, ref ids, ref tags);

            outNames = names.ToArray();
            outIds = ids.ToArray();
            // The lists themselves are installed here, not copies, so VarDeclare appends to them
            // during the next compile; outNames and outIds were copied just before and do not
            // change.
            RunTimeVarNames = names;
            RunTimeVarsIds=ids;
            RunTimeVarsTag=tags;
            if((Options & GVL_NONE)!=0)
            {
                // Only the returned copy shows 'none'; the run-time list keeps the single blank
                // that was added as the name.
                outNames[0] = "none";
            }
        }
        #endregion
    }
}
