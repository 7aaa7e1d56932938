/*
 * Exchanges request and reply packets with a device over a serial port, an I2C adapter or an SPI
 * adapter, reached through SlabIICLib and SlabSpiLib. The medium is chosen from the text of
 * comname when CommOpen runs. Each typed SendPacket overload maps its enum to a group byte and
 * passes the call to one SendPacket, which takes the static Interlock lock and dispatches on the
 * static Media field. Each transaction wraps the CreateCommand packet in a frame, writes it, and
 * reads back a frame with retries bounded by MaxRetries. It returns the inner packet, or null.
 * Port handles, Media and the lock are static, so all instances share one connection.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using Slab.Spi.Dynamic;
using Slab.IIC.Dynamic;


namespace XCD_Commander
{
    public partial class Communication
    {
        /// <summary>
        /// Codes stored in the static Media field. With Media_None (0), SendPacket and
        /// CommChangeAddress return null and IsOpen reports false.
        /// </summary>
        public const int Media_None = 0;
        public const int Media_Uart = 1;
        public const int Media_I2C_CP2112 = 2;
        public const int Media_SPI_CP2130 = 3;

        /// <summary>
        /// Parameter type codes, matching the 0 to 3 values used in the ParamType arrays of
        /// ComTable.
        /// </summary>
        public const byte PT_I8 = 0;
        public const byte PT_I16 = 1;
        public const byte PT_I32 = 2;
        public const byte PT_F32 = 3;

        /// <summary>
        /// Negative results that TestPort returns instead of a channel index: Busy when the port
        /// cannot be opened, Unknown when no valid GetChannelIndex reply arrives.
        /// </summary>
        public const int PortStatusUnknown = -1;
        public const int PortStatusBusy = -2;


        #region Private fields
        /// <summary>
        /// Shared by all three media. The UART read loop runs FMaxRetries times and returns null at
        /// 0. The SPI and I2C loops send at most that many times, but always at least once.
        /// </summary>
        int FMaxRetries = 2;
        int FRetriesRemaining = 0;
        #endregion

        #region Constants
        public int MaxRetries
        {
          get
          {
            return FMaxRetries;
          }
          set
          {
            FMaxRetries = value;
          }
        }

        /// <summary>
        /// Holds the value the last transaction left behind; a reply on the first attempt leaves it
        /// equal to MaxRetries on every medium.
        /// </summary>
        public int RetriesRemaining
        {
          get
          {
            return FRetriesRemaining;
          }
        }
        #endregion

        #region Public Local Fields
        public string comname;//comPort;
        /// <summary>
        /// Static, and assigned only by a successful UART branch of CommOpen.
        /// </summary>
        public static int Baudrate = 115200;
      #endregion // Public Fields

        #region Local Fields
        /// <summary>
        /// Static, so transactions from every Communication instance run one at a time, matching
        /// the static port handles and Media.
        /// </summary>
        private static object Interlock = new object();
        /// <summary>
        /// Two-byte preamble that starts every UART frame; Synchronize scans incoming bytes for it.
        /// </summary>
        private const byte RS_SYNC1 = 0xE4;
        private const byte RS_SYNC2 = 0xA5;

        /// <summary>
        /// Milliseconds. For UART it is the SerialPort read timeout; for SPI it is the busy-wait
        /// before the reply is read. Uart_Open resets both fields to 1000, and
        /// SilabsSpi_OpenAdapter sets them to 2 and 500.
        /// </summary>
        private uint readTimeout = 1000;
        private uint writeTimeout = 1000;

        /// <summary>
        /// Static. CommOpen sets it, SilabsIIC_OpenAdapter sets it on success, and TestPort changes
        /// it for a probe and then restores it.
        /// </summary>
        static int  Media = 0;
        static SerialPort _serialPort = null;

        public int commErrors = 0;
        /// <summary>
        /// Sent as the address byte of every UART frame and used as the I2C device address;
        /// SilabsIIC_ChangeAddress replaces it only for the duration of a read.
        /// </summary>
        private byte I2cAddr = 0xA4;

        private System.Random PacketId = new Random();

        #endregion


        /// <summary>
        /// Both adapter libraries are loaded at construction; the FindAdapters and OpenAdapter
        /// methods return 0 or false while the loaded flag of their library is false.
        /// </summary>
        public Communication()
        {
            SlabSpiLib.LoadLibrary();
            SlabIICLib.LoadLibrary();
        }

        /// <summary>
        /// Runs when the garbage collector finalizes this instance, and closes both libraries.
        /// </summary>
        ~Communication()
        {
            SlabSpiLib.CloseLibrary();
            SlabIICLib.CloseLibrary();
        }

        /// <summary>
        /// Delimit every frame on all three media; the byte after START is the inner packet length
        /// plus 3.
        /// </summary>
        private const byte PACKET_IDX_START		= 0xD5;
        private const byte PACKET_IDX_STOP     	= 0xDA;

        /// <summary>
        /// Builds the inner packet: a length byte that counts itself, group and command plus the
        /// payload, followed by group, command and payload. A null payload gives [3, group,
        /// command]; a 4-byte payload gives [7, group, command, p0..p3]. Both this byte and the
        /// frame length byte are exact only for payloads up to 249 bytes, because the casts wrap.
        /// </summary>
        private byte[] CreateCommand(byte group, byte command, byte[] payload)
        {
          List<byte> req = new List<byte>();
          if(payload == null)
            req.AddRange(new byte[]{ 3, group, command});
          else
          {
            req.AddRange(new byte[] { (byte)(payload.Length + 3), group, command });
            req.AddRange(payload);
          }
          return req.ToArray();      
        }

      /// <summary>
      /// The typed overloads differ only in the group byte they pass; parms defaults to null, which
      /// gives a packet with no payload.
      /// </summary>
      public byte[] SendPacket(LinkGrpCommands command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.Link, (byte)command, parms);
      }

      public byte[] SendPacket(SysGrpCommands command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.System, (byte)command, parms);
      }

      public byte[] SendPacket(AppGrpCommand command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.Application, (byte)command, parms);
      }

      public byte[] SendPacket(CameraGrpCommand command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.Camera, (byte)command, parms);
      }

      public byte[] SendPacket(ServoGrpCommand command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.Servo, (byte)command, parms);
      }

      public byte[] SendPacket(VarsGrpCommand command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.Vars, (byte)command, parms);
      }
    
      public byte[] SendPacket(BootGrpCommands command, byte[] parms = null)
      {
        return SendPacket((byte)CommGroupId.Boot, (byte)command, parms);
      }    
    
      /// <summary>
      /// Runs the whole write-and-read exchange under Interlock, so requests and replies from
      /// different threads cannot interleave. Returns null when Media is Media_None or the medium
      /// gives no reply.
      /// </summary>
      public byte[] SendPacket(byte group, byte command, byte[] parms, byte link_control = LINK_CNTR_NONE)
      {
        lock (Interlock)
        {
          switch (Media)
          {
            case Media_Uart:
              return TransactionUart(group, command, parms, link_control);
            case Media_I2C_CP2112:
              return SilabsIIC_Transaction(group, command, parms, link_control);
            case Media_SPI_CP2130:
              return SilabsSpi_Transaction(group, command, parms, link_control);
          }
        }
        return null;
      }

      /// <summary>
      /// Same dispatch as SendPacket, except that on I2C the reply is read from the given address;
      /// the UART and SPI paths run their normal transactions without it.
      /// </summary>
      public byte[] CommChangeAddress(byte group, byte command, byte[] parms, byte address)
      {
        lock (Interlock)
        {
          switch (Media)
          {
            case Media_Uart:
              return TransactionUart(group, command, parms);
            case Media_I2C_CP2112:
              return SilabsIIC_ChangeAddress(group, command, parms, address);
            case Media_SPI_CP2130:
              return SilabsSpi_Transaction(group, command, parms);
          }
        }
        return null;
      }
    
        /// <summary> Check if communication port is open. </summary>
        public bool IsOpen()
        {
            switch (Media)
            {
                case Media_Uart:
                    return Uart_IsOpen();
                case Media_I2C_CP2112:
                    return SilabsIIC_IsOpen();
                case Media_SPI_CP2130:
                    return SilabsSpi_IsOpen();
            }
            return false;
        }

        /// <summary> Check if communication port exist </summary>
        public bool IsExist()
        {
            switch (Media)
            {
                case Media_Uart:
                    return Uart_IsExist();
                case Media_I2C_CP2112:
                    return SilabsIIC_IsOpen();
                case Media_SPI_CP2130:
                    return SilabsSpi_IsOpen();
            }
            return false;
        }

        /// <summary> Serial, I2C or SPI. </summary>
        public int GetMedia()
        {
          // SPI is checked before IIC, as in CommOpen, so a name containing both selects SPI; any
          // other name is taken to be a serial port.
          if (comname.Contains("Spi"))
            return Media_SPI_CP2130;
          if (comname.Contains("IIC"))
            return Media_I2C_CP2112;
          return Media_Uart;
        }

        /// <summary> </summary>
        public bool CommOpen(int baudrate)
        {
            try
            {
              if (comname.Contains("Spi"))
              {
                // The adapter number is the text after the first space: "Spi 1" gives " 1", which
                // Convert.ToInt16 parses as 1. A name without a space makes Substring throw, and
                // the catch below turns that into InvalidOperationException.
                int i = comname.IndexOf(" ");
                if ( false == SilabsSpi_OpenAdapter((ushort)Convert.ToInt16(comname.Substring(i, comname.Length - i)), ref SilabsSpiHandle))
                  return false;
                Media = Media_SPI_CP2130;
              }
              else if (comname.Contains("IIC"))
              {
                int i = comname.IndexOf(" ");
                if (false == SilabsIIC_OpenAdapter((ushort)Convert.ToInt16(comname.Substring(i, comname.Length - i)), ref SilabsIICHandle))
                  return false;
                Media = Media_I2C_CP2112;
              }
              else
              {
                // Uart_Open opens the port named by comname itself and stores it in the static
                // _serialPort.
                if (!Uart_Open(ref _serialPort, baudrate))
                  return false;
                Media = Media_Uart;
                Baudrate = baudrate;
              }
              // The error counter restarts only on a successful open.
              commErrors = 0;
            }
            catch (Exception)
            {
                // Any exception, whether from parsing or from an adapter, drops the serial port
                // reference and is rethrown as InvalidOperationException; a false return means the
                // open failed without throwing.
                _serialPort = null;
                throw new InvalidOperationException("Cannot open serial _serialPort");
            }
            return true;
        }

        /// <summary> Close communication port if is was open.</summary>
        public void CommClose()
        {
          // For UART this calls ClosePort, which also closes any open I2C or SPI handle.
          lock (Interlock)
          {
            switch (Media)
            {
              case Media_Uart:
                ClosePort();
                break;
              case Media_I2C_CP2112:
                SilabsIIC_CloseAdapter(ref SilabsIICHandle);
                break;
              case Media_SPI_CP2130:
                SilabsSpi_CloseAdapter(ref SilabsSpiHandle);
                break;
            }
          }
        }

        /// <summary> Try to open the specified port and query the device on it. </summary>
        public int TestPort(string Port, int baudrate)
        {
          // Probes a port without disturbing the open connection. Media, comname, the read timeout
          // and MaxRetries are saved, and MaxRetries is set to 1 so only one exchange is tried.
          // The static handle is swapped for a temporary one during the probe and then swapped
          // back. Returns the device's channel index, PortStatusUnknown, or PortStatusBusy when
          // the port will not open.
          int savedMedia = Media;
          string savedName = comname;
          int data = PortStatusUnknown; 

          uint savedReadTimeout = GetReadTimeout();
          int savedMaxRetries = MaxRetries;

          MaxRetries = 1;
          if (Port.Contains("Spi"))
          {
            int i = Port.IndexOf(" ");
            // This local hides the static SilabsSpiHandle, so the probe opens a separate handle;
            // the static handle is reached through the class prefix below.
            IntPtr SilabsSpiHandle = IntPtr.Zero;
            SilabsSpi_OpenAdapter((ushort)Convert.ToInt16(Port.Substring(i, Port.Length - i)), ref SilabsSpiHandle);
            if (SilabsSpiHandle == IntPtr.Zero)
            {
              MaxRetries = savedMaxRetries;
              return PortStatusBusy;   // Port busy or can not be openned
            }

            IntPtr s = Communication.SilabsSpiHandle;
            Communication.SilabsSpiHandle = SilabsSpiHandle;
            // TestCommunication goes through SendPacket, which dispatches on Media, so Media must
            // point at SPI before the call.
            Media = Media_SPI_CP2130;
            data = TestCommunication();
            SilabsSpi_CloseAdapter(ref SilabsSpiHandle);
            Communication.SilabsSpiHandle = s;

          }
          else if (Port.Contains("IIC"))
          {
              int i = Port.IndexOf(" ");
              IntPtr SilabsIICHandle = IntPtr.Zero;
              // On success SilabsIIC_OpenAdapter also sets Media to I2C; the restore after the
              // branches puts the saved value back.
              SilabsIIC_OpenAdapter((ushort)Convert.ToInt16(Port.Substring(i, Port.Length - i)), ref SilabsIICHandle);
              if (SilabsIICHandle == IntPtr.Zero)
              {
                  MaxRetries = savedMaxRetries;
                  return PortStatusBusy;   // Port busy or can not be openned
              }

              IntPtr s = Communication.SilabsIICHandle;
              Communication.SilabsIICHandle = SilabsIICHandle;
              Media = Media_I2C_CP2112;
              data = TestCommunication();
              SilabsIIC_CloseAdapter(ref SilabsIICHandle);
              Communication.SilabsIICHandle = s;
          }
          else
          {
            SerialPort serialPort = null;
            // Uart_Open takes the port name from comname, so comname is set to Port for the open
            // and restored on both paths.
            comname = Port;
            if (Uart_Open(ref serialPort, baudrate))
            {
              SerialPort s = Communication._serialPort;
              Communication._serialPort = serialPort;
              Media = Media_Uart;
              // A 10 ms read timeout keeps a silent port from stalling the probe; the saved value
              // is restored below.
              SetReadTimeout(10);
              data = TestCommunication();           
              Communication._serialPort.Close();
              Communication._serialPort = s;
            }
            else
            {
              MaxRetries = savedMaxRetries;
              comname = savedName;
              return PortStatusBusy;
            }
            comname = savedName;
          }
          
          // Runs after _serialPort already points back at the saved port, so for UART the timeout
          // is applied to that port again.
          SetReadTimeout(savedReadTimeout);
          Media = savedMedia;
          MaxRetries = savedMaxRetries;

          return data;
        }

      private int TestCommunication()
      {
        // A valid reply echoes the Link group at index 1 and the command at index 2, with the
        // channel index at index 3; a shorter or different reply yields PortStatusUnknown.
        byte[] received = SendPacket(LinkGrpCommands.GetChannelIndex, null);
        if (received != null && received.Length > 3 && received[1] == (byte)CommGroupId.Link && received[2] == (byte)LinkGrpCommands.GetChannelIndex)
          return received[3];
        else
          return PortStatusUnknown;
      } 

        /// <summary> Get total number of communication errors (timeouts, CRC errors, etc). </summary>
        public int CommErrors
        {
            get
            {
                return commErrors;
            }
        }

        /// <summary>
        /// Changes the address used by all later UART frames and I2C transfers; nothing is sent to
        /// the device.
        /// </summary>
        public void _SetCommAddress(byte address)
        {
          I2cAddr = address;
        }

      public byte GetCommAddress()
      {
        return I2cAddr;
      }
        /// <summary> Synchronize communication protocol. </summary>
        void Synchronize()
        {
            // Reads until SYNC1 is directly followed by SYNC2. The inner loop keeps checking after
            // repeated SYNC1 bytes, so E4 E4 A5 still matches. The only exits are finding the pair
            // or ReadByte throwing, which happens when the read timeout expires on a silent line.
            while (true)
            {
                byte b = (byte)_serialPort.ReadByte();
                while (b == RS_SYNC1)
                {
                    b = (byte)_serialPort.ReadByte();
                    if (b == RS_SYNC2) return;
                }
            }
        }

        /// <summary> Check if communication port is open. </summary>
        public bool Uart_IsOpen()
        {
            return _serialPort != null && _serialPort.IsOpen;
        }
        /// <summary> Check if communication port exists. </summary>
        public bool Uart_IsExist()
        {
            return _serialPort != null;
        }
        /// <summary> Open UART port. </summary>
        public bool Uart_Open(ref SerialPort serialPort, int baudrate)
        {
          if (serialPort != null)
            serialPort.Close();
          try
          {
              // Any port passed in was closed above; a failure anywhere from here on, including
              // Open, returns false instead of throwing.
              serialPort = new SerialPort(comname, baudrate);

                serialPort.DataBits = 8;
                // DiscardNull (false) and ReceivedBytesThreshold (1) stay at their defaults: Mono
                // throws NotImplementedException on any assignment to them.
                serialPort.DtrEnable = false;
                serialPort.Handshake = Handshake.None;
                serialPort.Parity = Parity.None;
                serialPort.StopBits = StopBits.One;
                serialPort.ReadBufferSize = 4096;
                serialPort.WriteBufferSize = 2048;

                // These shared fields are reset as well, so opening a UART replaces any timeout
                // set earlier through SetReadTimeout.
                readTimeout = 1000;
                writeTimeout = 1000;

                serialPort.ReadTimeout = (int)readTimeout;
                serialPort.WriteTimeout = (int)writeTimeout;

                serialPort.Open();
                // Drops bytes already buffered when the port opens, so they are not read as part
                // of the first reply.
                serialPort.DiscardInBuffer();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary> Send packet </summary>
        private void Uart_SendPacket(byte[] Packet)
        {
            if (!_serialPort.IsOpen) return;
            List<byte> data = new List<byte>();
            // Frame: E4 A5, address, START, length, inner packet, STOP. The length byte is the
            // inner packet length plus 3, so a command without payload gives 3 + 3 = 6 and the
            // frame E4 A5 addr D5 06 03 group command DA.
            data.AddRange(new byte[] { RS_SYNC1, RS_SYNC2, I2cAddr, PACKET_IDX_START, (byte)(Packet.Length + 3) });
            data.AddRange(Packet);
            data.Add(PACKET_IDX_STOP);
            try
            {
                // Pending input is dropped before writing, so a late reply to an earlier request
                // is not parsed as the answer to this one.
                _serialPort.DiscardInBuffer();
                _serialPort.Write(data.ToArray(), 0, data.Count);
            }
            catch (Exception)
            {
                commErrors++;
            }
        }

        /// <summary> Get packet; HEADER: sync bytes, address, PACKET_START, 1 byte size, N bytes payload; TAIL: PACKET_STOP</summary>
        public byte[] Uart_GetResponse()
        {
          System.Threading.Thread.Sleep(4);
          List<byte> received = new List<byte>();
          // A closed port returns an empty array, not null, so callers see a reply of length 0.
          if (!_serialPort.IsOpen) return received.ToArray();
          
          // A retry only reads again; the request is not sent a second time. A timeout or other
          // exception costs one retry and adds one error; a frame with a wrong STOP byte costs one
          // retry.
          FRetriesRemaining = FMaxRetries;
          while (FRetriesRemaining > 0)
          {
            try
            {
              Synchronize();
              byte address = (byte)_serialPort.ReadByte();
              byte stx = (byte)_serialPort.ReadByte();

              if (stx == PACKET_IDX_START)
              {
                // The length byte includes 3 framing bytes, so the next length - 3 bytes are the
                // inner packet: length 7 reads 4 bytes. The address byte read above is not
                // compared with I2cAddr.
                int length = _serialPort.ReadByte();

                received.Clear();
                for (int i = 0; i < length - 3; i++)
                  received.Add((byte)_serialPort.ReadByte());

                // A wrong STOP byte discards the frame, and the next pass resynchronizes on the
                // next preamble.
                if (((byte)_serialPort.ReadByte()) != PACKET_IDX_STOP)
                  received.Clear();
                else
                  return received.ToArray();
              }
            }
            catch
            {
              commErrors++;
            }
            FRetriesRemaining--;
          }

          // null after every retry has failed, which is distinct from the empty array returned for
          // a closed port.
          return null;
        }

        /// <summary>
        /// Only this UART path retries by reading again; the SPI and I2C transactions send the
        /// request again on every attempt.
        /// </summary>
        public byte[] TransactionUart(byte group, byte command, byte[] parms, byte link_control = LINK_CNTR_NONE)
        {
            byte[] req = CreateCommand(group, command, parms);
            Uart_SendPacket(req);

            byte[] rsp = Uart_GetResponse();
            return rsp;
        }

        #region Silabs SPI
        public const byte LINK_CNTR_NONE = 0;
        public const byte LINK_CNTR_ACK_NEEDED = 1;
        public const byte LINK_CNTR_CRC_EN = 2;

        static IntPtr SilabsSpiHandle = IntPtr.Zero;
        public static uint SilabsSpi_FindAdapters()
        {
          uint devices = 0;
          if (false == SlabSpiLib.SpiLoaded)
            return 0;
          SlabSpiLib.GetNumDevices(ref devices);
          return devices; 
        }

        /// <summary>
        /// Closes whatever Handle already holds, opens adapter Id and configures it. On any failure
        /// Handle ends as IntPtr.Zero, which TestPort checks to detect a busy port.
        /// </summary>
        public bool SilabsSpi_OpenAdapter(ushort Id, ref IntPtr Handle)
        {
            if (false == SlabSpiLib.SpiLoaded)
              return false;
            SilabsSpi_CloseAdapter(ref Handle);

            int retVal = SlabSpiLib.OpenByIndex(Id, ref Handle);
            if (0 == retVal)
            {
                // The SPI transaction busy-waits readTimeout (2 ms here) between the write and the
                // read.
                readTimeout = 2;
                writeTimeout = 500;
                byte[] originalControlBytes = new byte[10];
                SlabSpiLib.GetSpiControlBytes(Handle, originalControlBytes);

                // Clears the low six bits of control byte 0, then sets bits 3 and 0, which leaves
                // 0b001001 there; the two shifts of 0 change nothing. Example: 0xC7 becomes 0xC0,
                // then 0xC9. Only byte 0 is written back.
                byte mask = 0x3F;
                originalControlBytes[0] &= (byte)(~mask);
                originalControlBytes[0] |= (0) << 0;
                originalControlBytes[0] |= (0) << 1;
                originalControlBytes[0] |= (1) << 3;
                originalControlBytes[0] |= (1) << (0);

                SlabSpiLib.SetSpiControlByte(Handle, 0, originalControlBytes[0]);

                // Verify
                byte[] chk = new byte[10];
                SlabSpiLib.GetSpiControlBytes(Handle, chk);

                SlabSpiLib.SetSpiDelay(Handle, 0, 0, 0, 0, 0);

                // The open counts as a success only if reading the control byte back gives the
                // value that was written; else the adapter is closed again.
                if (chk[0] == originalControlBytes[0])
                    return true;
                SilabsSpi_CloseAdapter(ref Handle);
            }
            Handle = IntPtr.Zero;
            return false;
        }

        public bool SilabsSpi_TestAdapter(ushort Id)
        {
            return false;
        }

        public void SilabsSpi_CloseAdapter(ref IntPtr Handle)
        {
            // Does not call the library when the handle is already zero, and always leaves it
            // zero, so callers can close without checking first.
            if (Handle != IntPtr.Zero)
                SlabSpiLib.Close(Handle);
            Handle = IntPtr.Zero;
        }

        private void SilabsSpi_SendPacket(byte[] Packet)
        {
          // Writes nothing when no SPI adapter is open. SPI frames carry no sync or address bytes,
          // only START, length, packet and STOP.
          if (SilabsSpiHandle == IntPtr.Zero)
            return;
          var data = new List<byte>();
         data.AddRange(new byte[] { PACKET_IDX_START, (byte)(Packet.Length + 3) });
          data.AddRange(Packet);
          data.Add(PACKET_IDX_STOP);

          byte[] sendData = data.ToArray();
          try
          {
              uint numBytesWritten = 0;
              // A nonzero status is turned into an exception, so it counts in commErrors the same
              // way as a thrown library error.
              if (0 != SlabSpiLib.TransferWrite(Communication.SilabsSpiHandle, sendData, (uint)sendData.Length, true, 500, ref numBytesWritten))
                  throw new Exception("Write error");
          }
          catch (Exception)
          {
            commErrors++;
          }
        }

        public byte[] SilabsSpi_GetResponse()
        {
          if (SilabsSpiHandle == IntPtr.Zero)
            return null; 
    
          byte[] received = null; 
          try
          {
            uint rdNumber = 0;
            byte[] rdBuf = new byte[64];

            int readStatus;
            // Reads a fixed 64-byte block. rdBuf[1] is the frame length byte, so rdBuf[1] - 3
            // bytes starting at index 2 are the inner packet: rdBuf[1] = 7 copies rdBuf[2..5]. A
            // length below 3 is rejected.
            readStatus = SlabSpiLib.TransferReadSync(SilabsSpiHandle, rdBuf, (uint)rdBuf.Length, true, 1000, ref rdNumber);
            if (0 != readStatus)
              return null; 
            if (rdBuf[1] < 3)
              return null; 

            received = new byte[rdBuf[1] - 3];
            Buffer.BlockCopy(rdBuf, 2, received, 0, rdBuf[1] - 3);
          }
          catch
          {
            commErrors++;
            return null; 
          }
          return received;            
        }

        public byte[] SilabsSpi_Transaction(byte group, byte command, byte[] parms, byte link_control = LINK_CNTR_NONE)
        {
          byte[] req = CreateCommand(group, command, parms);

          byte[] rsp;
          bool waiting = true;

          // With MaxRetries 2 the loop sends, waits and reads; the condition sees 2 > 1,
          // decrements, and tries once more; then 1 > 1 ends it. A reply ends the loop early
          // without a decrement. MaxRetries 0 or 1 gives a single attempt.
          FRetriesRemaining = FMaxRetries;

          do
          {
            SilabsSpi_SendPacket(req);

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // Busy-waits readTimeout milliseconds; Sleep(0) only yields the thread. This is the
            // only place SPI uses readTimeout.
            while (stopwatch.ElapsedMilliseconds < readTimeout)
            {
              System.Threading.Thread.Sleep(0);
            }

            rsp = SilabsSpi_GetResponse();
            if (rsp != null)
              waiting = false;
          } while (waiting && (FRetriesRemaining-- > 1));
          
          return rsp;
        }

        public bool SilabsSpi_IsOpen()
        {
          return SilabsSpiHandle != IntPtr.Zero;
        }

        #endregion

        #region Silabs IIC
        static IntPtr SilabsIICHandle = IntPtr.Zero;
        
        public static uint SilabsIIC_FindAdapters()
        {
          if (false == SlabIICLib.SlabIICLibLoaded)
            return 0;
          uint devices = 0;
          // The same two identifiers are passed to Open, so counted devices and opened devices are
          // selected the same way.
          SlabIICLib.GetNumDevices(ref devices, 0x10C4, 0xEA90);
          return devices;
        }

        public bool SilabsIIC_OpenAdapter(ushort Id, ref IntPtr Handle)
        {
          if (false == SlabIICLib.SlabIICLibLoaded)
            return false;
          SilabsIIC_CloseAdapter(ref Handle); // an adapter already open here is closed, not lost
          int ret = SlabIICLib.Open(ref Handle, Id, 0x10C4, 0xEA90);

          if (ret != 0)
            return false;
          // The adapter is reset, closed and, after a 2 second pause, opened again, so every
          // successful open takes at least 2 s.
          SlabIICLib.Reset(Handle);
          SilabsIIC_CloseAdapter(ref Handle);
          System.Threading.Thread.Sleep(2000);

          ret = SlabIICLib.Open(ref Handle, Id, 0x10C4, 0xEA90);
          if (ret != 0)
            return false;

          // If configuration fails, the handle is closed, so a half-configured adapter is not left
          // open.
          ret = SlabIICLib.SetSmbusConfig(Handle, 500000, 0x02, 0x01,
                                                100, 100, 0x01, 0);
          if (ret != 0)
          {
            SilabsIIC_CloseAdapter(ref Handle);
            return false;
          }

          // Sets the static Media even when TestPort calls this with a temporary handle; TestPort
          // restores Media afterwards.
          Media = Media_I2C_CP2112; 
          return true;
        }

        public void SilabsIIC_CloseAdapter(ref IntPtr Handle)
        {
            if (Handle != IntPtr.Zero)
                SlabIICLib.Close(Handle);
            Handle = IntPtr.Zero;
        }

        public byte[] SilabsIIC_Transaction(byte group, byte command, byte[] parms, byte link_control = LINK_CNTR_NONE)
        {
          byte[] req = CreateCommand(group, command, parms);

          byte[] rsp;
          bool waiting = true;

          FRetriesRemaining = FMaxRetries;
          do
          {
            SilabsIIC_SendPacket(req);

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // A fixed 1 ms wait before each read, independent of readTimeout.
            while (stopwatch.ElapsedMilliseconds < 1)
            {
              System.Threading.Thread.Sleep(0);
            }

            rsp = SilabsIIC_GetResponse();
            if (rsp != null)
              waiting = false;
          } while (waiting && (FRetriesRemaining--) > 1);

          return rsp; 
        }

        public byte[] SilabsIIC_ChangeAddress(byte group, byte command, byte[] parms, byte address)
        {
          byte[] req = CreateCommand(group, command, parms);

          byte[] rsp;
          bool waiting = true;

          FRetriesRemaining = FMaxRetries;
          do
          {
            SilabsIIC_SendPacket(req);

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            while (stopwatch.ElapsedMilliseconds < 1)
            {
              System.Threading.Thread.Sleep(0);
            }

            // The request was sent to the current I2cAddr; only the read uses the new address, and
            // I2cAddr is put back after each read returns.
            byte oldAddress = I2cAddr;
            I2cAddr = address;
            rsp = SilabsIIC_GetResponse();
            I2cAddr = oldAddress;
            if (rsp != null)
              waiting = false;
          } while (waiting && (FRetriesRemaining--) > 1);

          return rsp;
        }

        private void SilabsIIC_SendPacket(byte[] Packet)
        {
          if (SilabsIICHandle == IntPtr.Zero)
            return;

          var data = new List<byte>();
          data.AddRange(new byte[] { PACKET_IDX_START, (byte)(Packet.Length + 3) });
          data.AddRange(Packet);
          data.Add(PACKET_IDX_STOP);

          byte[] sendData = data.ToArray();
          try
          {
            int numBytesWritten = SlabIICLib.WriteRequest(SilabsIICHandle, I2cAddr, sendData, (byte)sendData.Length);
          }
          catch (Exception)
          {
            commErrors++;
          }
        }

        public byte[] SilabsIIC_GetResponse()
        {
          byte numBytesRead = 0;
          byte numBytesReceived = 0;
          byte status = 0;
          byte[] rdBuf = new byte[70];
          byte[] response = new byte[70];
         
          // Requests 70 bytes, then collects GetReadResponse chunks until 70 have arrived or a
          // call fails.
          int retStatus = SlabIICLib.ReadRequest(SilabsIICHandle, I2cAddr, 70);
          if (0 != retStatus)
            return null; 

          while (numBytesReceived < 70 && retStatus == 0)
          {
            retStatus = SlabIICLib.GetReadResponse(SilabsIICHandle, ref status, rdBuf, 70, ref numBytesRead);
            Buffer.BlockCopy(rdBuf, 0, response, numBytesReceived, numBytesRead);
            numBytesReceived += numBytesRead;
          }

          if (retStatus != 0)
            return null; 
          // The reply is accepted only when all 70 bytes arrived and the frame length in
          // response[1] is 3 to 60. The inner packet is then response[1] - 3 bytes starting at
          // index 2: 10 gives 7 bytes, response[2..8].
          if (!(numBytesReceived >= 70 && response[1] >= 3) || response[1] > 60)
            return null; 

          byte[] received = new byte[response[1]-3];
          Buffer.BlockCopy(response, 2, received, 0, response[1] - 3);

          return received;
        }

        public bool SilabsIIC_IsOpen()
        {
          return SilabsIICHandle != IntPtr.Zero;
        }
        #endregion
        public uint GetReadTimeout()
        {
            return readTimeout;
        }

        /// <summary>
        /// Stores the timeout for every medium but applies it to the port only for UART; SPI reads
        /// the field in its wait loop, and I2C does not use it.
        /// </summary>
        public void SetReadTimeout(uint timeout)
        {
          readTimeout = timeout;
          lock (Interlock)
          {
            switch (Media)
            {
              case Media_Uart:
                if (_serialPort != null)
                  _serialPort.ReadTimeout = (int)readTimeout;
                break;
              case Media_I2C_CP2112:
                break;
              case Media_SPI_CP2130:
			    break;
            }
          }
        }

        /// <summary>
        /// Closes the serial port and both adapter handles, whichever exist, regardless of Media,
        /// and clears the static references; Media keeps its value.
        /// </summary>
        public void ClosePort()
        {
            if (Uart_IsExist())
            {
                _serialPort.Close();
                _serialPort = null;
            }
          if (SilabsIIC_IsOpen())
          {
            SlabIICLib.Close(SilabsIICHandle);
            SilabsIICHandle = IntPtr.Zero;
          }
          if (SilabsSpi_IsOpen())
          {
            SlabSpiLib.Close(SilabsSpiHandle);
            SilabsSpiHandle = IntPtr.Zero;
          }
        }
        
        private const uint Polynomial = 0x04C11DB7;
        /// <summary>
        /// Starts from 0xFFFFFFFF, XORs each byte into the low eight bits, and runs 32 shift steps
        /// MSB-first, XORing Polynomial whenever the top bit was set. The remainder is returned
        /// without a final inversion. nBytes must not exceed message.Length.
        /// </summary>
        private uint Crc32_CalculateSw(byte[] message, int nBytes)
        {
            uint remainder = 0xffffffff;

            for (int byteIdx = 0; byteIdx < nBytes; byteIdx++)
            {
                uint data = message[byteIdx];
                remainder ^= data ;

                for(int bit=0; bit<sizeof(uint)*8;bit++)
                {
                    if ((remainder & 0x80000000) != 0)
                        remainder = (remainder << 1) ^ Polynomial;
                    else
                        remainder <<= 1;
                }

            }

            return remainder;
        }
    }
}
