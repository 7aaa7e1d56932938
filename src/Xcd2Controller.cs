using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using XCD_Commander;

/// <summary>
/// Device-level command set built on Communication. Each public call builds one payload, sends it,
/// and checks that the reply echoes the expected group in byte 1 and the command in byte 2 before
/// reading any data from byte 3 on.
/// </summary>
public class Xcd2Controller: Communication
{

	#region STRUCTURES

	/// <summary>
	/// Script bytes per XmsProgramWrite/XmsProgramRead packet. Chunk numbers index the script in
	/// steps of this size.
	/// </summary>
	private const byte PROG_CHUNK = 40;
	/// <summary>
	/// Flash bytes per packet. The last chunk is padded with 0xFF to this size, so the device
	/// always receives full chunks.
	/// </summary>
	private const byte FLASH_CHUNK = 32;
	/// <summary>
	/// Variables per multi-read packet. The reply carries 4 bytes per value plus a 3-byte header.
	/// </summary>
	private const byte VARREAD_CHUNK = 10;
	/// <summary>
	/// Variables per multi-write packet. Each entry is 6 bytes (id + float), or 7 bytes when an
	/// axis byte is added.
	/// </summary>
	private const byte VARWRITE_CHUNK = 7;

	// Hardware and Software Restart timeout used for writting the device
	// configuration to flash
	private const int FLASH_WRITE_TIMEOUT = 5000;

	// Command group codes echoed back in the reply packets
	private const byte GRP_LINK = 0;
	private const byte GRP_SYS = 1;
	private const byte GRP_BOOT = 2;
	private const byte GRP_APP = 3;
	private const byte GRP_CAMERA = 4;
	private const byte GRP_SERVO = 5;
	private const byte GRP_VARS = 6;

	public struct sDeviceID
	{
		public DeviceFamily DevFamily;
		public DeviceType DevType;
	}

	/// <summary>
	/// Device Family, part of device ID, as per Communication Specification
	/// </summary>
	public enum DeviceFamily : byte
	{
		FamilyXcd = 0,
		FamilyXcd2 = 128,
	}

	/// <summary>
	/// Device Type, part of device ID, as per Communication Specification
	/// </summary>
	public enum DeviceType : byte
	{
		DevType_Sxxx = 1,
		DevType_BootLoader = 2,
		DevType_S750 = 3,
		DevType_S601 = 4,
		DevType_S707 = 5,
	}

	/// <summary>
	/// Durable and non-durable memory Segments, used for programming connected devices
	/// </summary>
	public enum FlashAddress : uint
	{
		faVars = 0x8010000,
		faXms = 0x80E0000,
		faConfig = 0x800C000,
	}

	/// <summary>
	/// Durable and non-durable memory Segments, used for programming connected devices
	/// </summary>
	public enum FlashSection : byte
	{
		/// <summary>
		/// Variable description file (defs).
		/// </summary>
		fsVars = 0x00,

		/// <summary>
		/// XMS file 
		/// </summary>
		fsXms = 0x01,

		/// <summary>
		/// device configuration (i.e. eeprom)
		/// </summary>
		fsConfig = 0x02,

		/// <summary>
		/// hall 2D table
		/// </summary>
		fsHall2d = 0x03,
	};
	#endregion


	
	/// <summary>
	/// Filled only by a successful GetVersion. Until then GetDeviceType returns the default struct.
	/// </summary>
	private Xcd2Controller.sDeviceID DeviceID;
	/// <summary>
	/// When set, WriteVars and every SendCameraCommand call are refused before anything is sent.
	/// </summary>
	public bool DisableWrite = false;


	#region APPLICATION
	/// <summary>
	/// Checks existence before asking whether the link is open, so a missing port never reaches
	/// IsOpen.
	/// </summary>
	public bool IsActive()
	{
		if (IsExist() == false) return false;
		return IsOpen();
	}

	#endregion



	#region System Group Commands GetVersion

	/// <summary>
	/// Reply layout read here: 3..6 firmware version, 7..10 serial (least significant byte first),
	/// 11 family, 12 type, 13..16 application version. That is why the reply must be at least 17
	/// bytes long. The version arrays must already hold 4 bytes and device_type 2 bytes. On failure
	/// the ref values keep what was passed in and DeviceID is not touched.
	/// </summary>
	public bool GetVersion(ref byte[] version, ref uint serial, ref byte[] device_type, ref byte[] app_version, out byte[] reply)
	{
		reply = SendPacket(SysGrpCommands.GetVersion, null);

		// Check the length of the retrieved data. If it is not as required, we will just return back details
		// which were passed in.
		if (reply == null || reply.Length < 17)
			return (false);

		//-- validate that the reply's group and command are those of the request. If they are not, then we will
		//-- just return back.
		if ((reply[1] != GRP_SYS) || (reply[2] != (byte)SysGrpCommands.GetVersion))
			return (false);

		// Reset so the shift loop below builds the serial from zero rather than from the caller's
		// value.
		serial = 0;

		for (int loop = 0; loop <= 3; loop++)
		{
			version[loop] = reply[3 + loop];
			app_version[loop] = reply[13 + loop];
			// Bytes 10, 9, 8 and 7 are taken in that order and shifted in, so reply[7] ends up as
			// the lowest byte. Example: bytes 7..10 = 01 02 03 04 gives 0x04030201.
			serial = (serial << 8) + reply[10 - loop];
		}

		device_type[0] = reply[11];
		device_type[1] = reply[12];

		// Cached for GetDeviceType. Only this call updates it.
		this.DeviceID.DevFamily = (DeviceFamily)reply[11];
		this.DeviceID.DevType = (DeviceType)reply[12];

		return (true);
	}

	/// <summary>
	/// The string index goes out as a single byte, so indexes above 255 wrap. Everything after the
	/// 3-byte header is decoded as ASCII.
	/// </summary>
	public bool GetString(int index, out string str, out byte[] reply)
	{
		byte[] payload = { (byte)index };

		reply = this.SendPacket(Communication.SysGrpCommands.GetString, payload);

		if (reply == null || reply.Length < 4)
			str = null;
		else if ((reply[1] != GRP_SYS) || (reply[2] != (byte)Communication.SysGrpCommands.GetString))
			str = null;
		else
			str = Encoding.ASCII.GetString(reply, 3, reply.Length - 3);

		return (str != null);
	}

	public Xcd2Controller.sDeviceID GetDeviceType()
	{
		return DeviceID;
	}

	#endregion

	/// <summary>
	/// The stored address is updated even when no device is active, so later packets go to the new
	/// address. Returning false in that case only means nothing was sent to a device.
	/// </summary>
	public bool SetCommAddress(byte address)
	{
		if (!this.IsActive())
		{
			this._SetCommAddress(address);
			return (false);
		}

		// Request change of comm address of specific device
		List<byte> data = new List<byte>();
		data.Add(address);

		// Sent through CommChangeAddress with the new address, so the reply is expected from the
		// device at its new address.
		byte[] sdata = CommChangeAddress((byte)CommAddressDestination.caUart,
			(byte)LinkGrpCommands.SetAddress, data.ToArray(), address);

		// Set internal storage of current address
		this._SetCommAddress(address);

		// Check whether the comm address to be set is now actually the current one

		// Check Length, first
		if ((sdata == null) || (sdata.Length < 4))
			return (false);

		// Check the packet start and error code
		if ((sdata[1] != GRP_LINK) || (sdata[2] != (byte)LinkGrpCommands.SetAddress))
			return (false);

		// Check whether the returned data is Success
		if (sdata[3] != (byte)CommResult.crSuccessful)
			return (false);

		// We should succesfully be sending commands to the set address
		return (true);
	}


	/// <summary>
	/// Raw pass-through. No group, command or result checks are made here. The caller gets the
	/// whole reply, header included, or null when no reply came.
	/// </summary>
	public List<Byte> SendCommand(byte group, byte command, List<byte> payload = null)
	{
		if (payload == null)
			payload = new List<byte>();

		byte[] reply = this.SendPacket(group, command, payload.ToArray(), 0);

		if (reply == null)
			return null;

		return (reply.ToList());

	}

	#region VARS

	/// <summary>
	/// Read a single variable value.
	/// </summary>
	/// <param name="var_id">The id (index) of the variable.</param>
	/// <returns>The read variable value, or 0 if not successfull.</returns>
	public float ReadVar(ushort var_id)
	{
		// A failed read returns 0, which cannot be told apart from a real zero. Use ReadVars when
		// failure matters.
		float[] vals = ReadVars(new ushort[] { var_id });
		if (vals == null)
			return 0;
		return vals[0];
	}

	/// <summary>
	/// Read several variables from the connected device, in one call.
	/// </summary>
	/// <param name="VarId">The array of IDs (indecies) to variables.</param>
	/// <returns>Array with variable values.</returns>
	public float[] ReadVars(ushort[] VarId)
	{
		float[] Vals = new float[VarId.Length];
		if (!ReadVars(VarId, ref Vals))
			return null;
		return Vals;
	}

	/// <summary>
	/// Read several variables from the connected device, in one call. This method
	/// will internally split the request in more commands, if the requested number of 
	/// variables holds more than VARREAD_CHUNK (egale the maximum packet size.
	/// </summary>
	/// <param name="VarId">The array of IDs (indecies) to variables.</param>
	/// <param name="Vals">The array of values were data is to be read. The
	/// array will be automatically linked to variables IDs passed in VarId array</param>
	/// <returns>True if successful</returns>
	public bool ReadVars(ushort[] VarId, ref float[] Vals)
	{
		// The passed-in array has to be lager enough to hold all the requested variables !
		if (VarId.Length != Vals.Length)
		{
			for (int i = 0; i < Vals.Length; i++)
				Vals[i] = float.NaN;
			return false;
		}

		try
		{
			// Count all the variables to be sent
			int i = VarId.Length;

			int chunk = 0;

			// Index of the next id to send. It runs across all packets.
			int sent = 0;

			// Index of the next value to store. It stays in step with sent because each packet
			// returns exactly chunk values.
			int stored = 0;

			while (i > 0)
			{
				// Compute the number of variables going in each packet
				chunk = i < VARREAD_CHUNK ? i : VARREAD_CHUNK;

				// Prepare the payload for the i_th packet
				List<Byte> payload = new List<byte>();
				for (int j = 0; j < chunk; j++)
					payload.AddRange(BitConverter.GetBytes(VarId[sent++]));

				// Send the packet
				byte[] replyPacket = this.SendPacket(VarsGrpCommand.ReportFloat, payload.ToArray());

				// Check for changes...!
				if ((replyPacket == null) || replyPacket[0] != 3 + (4 * chunk) || replyPacket[1] != GRP_VARS)
					return false;

				if (replyPacket[2] != ((byte)VarsGrpCommand.ReportFloat))
					return false;

				// Analyse the answers
				for (int j = 0; j < chunk; j++)
				{
					// Each value is a 4-byte float in host byte order, starting after the 3-byte
					// header.
					float val = BitConverter.ToSingle(replyPacket, 3 + (j * 4));
					Vals[stored++] = val;
				}

				// Decrement number of variables left to read
				i -= chunk;

			}
		}
		catch (Exception)
		{
			for (int i = 0; i < Vals.Length; i++)
				Vals[i] = float.NaN;
			return false;
		}

		return (true);
	}

	/// <summary>
	/// Read a single variable, along some axis
	/// </summary>
	/// <param name="var_id">The id (index) of the variable.</param>
	/// <param name="axis">The axis number 0...</param>
	/// <returns>The read variable value. The method will throw an exception if
	/// not successfull.</returns>
	public float ReadVarAxis(ushort var_id, Int32 axis)
	{
		// Indexing [0] throws when the read fails, because ReadVarsAxis then returns null.
		return (ReadVarsAxis(new ushort[] { var_id }, new Int32[] { axis })[0]);
	}

	/// <summary>
	/// Read several variables along some axes from the connected device, in one call.
	/// </summary>
	/// <param name="VarId">The array of IDs (indecies) to variables.</param>
	/// <param name="axis">Array of axes. the array size has to be same as the first 2.</param>
	/// <returns>Array with variable values.</returns>
	public float[] ReadVarsAxis(ushort[] VarId, Int32[] axis)
	{
		float[] Vals = new float[VarId.Length];
		if (!ReadVarsAxis(VarId, axis, ref Vals))
			return null;
		return Vals;
	}

	/// <summary>
	/// Read several variables along some axes from the connected device, in one call. 
	/// This method will internally split the request in more commands, if the requested 
	/// number of variables holds more than VARREAD_CHUNK (egale the maximum packet size.
	/// </summary>
	/// <param name="VarId">The array of IDs (indecies) to variables.</param>
	/// <param name="axis">Array of axes. the array size has to be same as the first 2.</param>
	/// <param name="Vals">The array of values were data is to be read. The
	/// array will be automatically linked to variables IDs passed in VarId array</param>
	/// <returns>TRue if successfull, False if not</returns>
	public bool ReadVarsAxis(ushort[] VarId, Int32[] axis, ref float[] Vals)
	{
		// The passed-in array has to be lager enough to hold all the requested variables !
		if (VarId.Length != Vals.Length || VarId.Length != axis.Length)
		{
			for (int i = 0; i < Vals.Length; i++)
				Vals[i] = float.NaN;
			return false;
		}

		try
		{
			// Count all the variables to be sent
			int i = VarId.Length;

			int chunk = 0;

			int sent = 0;

			int stored = 0;

			while (i > 0)
			{
				// Compute the number of variables going in each packet
				chunk = i < VARREAD_CHUNK ? i : VARREAD_CHUNK;

				// Prepare the payload for the i_th packet
				List<Byte> payload = new List<byte>();
				for (int j = 0; j < chunk; j++)
				{
					payload.AddRange(BitConverter.GetBytes(VarId[sent]));
					payload.Add((byte)axis[sent]);
					sent++;
				}

				// Send the packet
				byte[] replyPacket = this.SendPacket(VarsGrpCommand.AxisReportFloat, payload.ToArray());

				// Check for changes...!
				if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.AxisReportFloat)))
					return false;

				// Analyse the answers
				for (int j = 0; j < chunk; j++)
				{
					float val = BitConverter.ToSingle(replyPacket, 3 + (j * 4));
					Vals[stored++] = val;
				}

				// Decrement number of variables left to read
				i -= chunk;

			}
		}
		catch (Exception)
		{
			for (int i = 0; i < Vals.Length; i++)
				Vals[i] = float.NaN;
			return false;
		}

		return (true);
	}

	/// <summary>
	/// Retrieve number of axes on the connected device.
	/// </summary>
	/// <returns>Number of axes or 1 if not implemented by device.</returns>
	public Int32 GetAxisNum()
	{
		// A device that does not answer, or answers with another command, is treated as having one
		// axis.
		Int32 result = 1;
		byte[] replyPacket = this.SendPacket(SysGrpCommands.GetAxisNum, null);

		if ((replyPacket != null) && (replyPacket.Length > 3) &&
			(replyPacket[1] == GRP_SYS) &&
			(replyPacket[2] == (byte)SysGrpCommands.GetAxisNum))
			result = replyPacket[3];

		return (result);
	}

	/// <summary>
	/// Payload: channel byte, 2-byte variable id, 4-byte float factor, axis byte. Channel and axis
	/// are truncated to bytes.
	/// </summary>
	public bool MonitorVar(int channel, ushort var, float factor, int axis)
	{
		List<Byte> payload = new List<byte>();
		payload.Add((byte)channel);
		payload.AddRange(BitConverter.GetBytes(var));
		payload.AddRange(BitConverter.GetBytes(factor));
		payload.Add((byte)axis);

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.Monitor, payload.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.Monitor)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		// Answer was fine
		return (true);
	}

	public bool MonitorStop(int channel)
	{
		List<Byte> payload = new List<byte>();
		payload.Add((byte)channel);

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.MonitorStop, payload.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.MonitorStop)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		// Answer was fine
		return (true);
	}

	/// <summary>
	/// Selects the axis on the link level. The axis is sent as a single byte.
	/// </summary>
	public bool SetCommAxis(Int32 axis)
	{
		List<Byte> payload = new List<byte>();
		payload.Add((byte)axis);
		byte[] replyPacket = this.SendPacket(LinkGrpCommands.SetAxis, payload.ToArray());

		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);

		// Check the response from the device

		if ((replyPacket[1] != GRP_LINK) || (replyPacket[2] != ((byte)LinkGrpCommands.SetAxis)))
			return (false);

		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Write single variable, along axis
	/// </summary>
	/// <param name="var_id">Variable ID (index)</param>
	/// <param name="value">The value to be written</param>
	/// <param name="axis">Axis.</param>
	/// <returns>True if successful, false if not</returns>
	public bool WriteVarAxis(ushort var_id, float value, Int32 axis)
	{
		List<Byte> payload = new List<byte>();

		// Add packet payload
		payload.AddRange(BitConverter.GetBytes(var_id));
		payload.AddRange(BitConverter.GetBytes(value));
		payload.Add((byte)axis);

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.AxisAssignFloat, payload.ToArray());

		// Check data integrity
		if ((replyPacket == null) || (replyPacket.Length != 4))
			return (false);

		// Check the returned data for any possible errors
		if ((replyPacket[1] != GRP_VARS)
			|| (replyPacket[2] != ((byte)VarsGrpCommand.AxisAssignFloat)))
			return (false);

		if (replyPacket[3] != ((byte)CommResult.crSuccessful))
			return (false);

		return (true);

	}

	/// <summary>
	/// Packets hold up to VARWRITE_CHUNK entries of 7 bytes (id, float, axis). Example: 15 writes
	/// go out as 7, 7 and 1. Packets already sent stay written when a later one fails. A null reply
	/// throws and is caught, so it returns false. This method does not check DisableWrite.
	/// </summary>
	public bool WriteVarsAxis(ushort[] VarId, float[] Vals, Int32[] Axis)
	{

		// The first 2 arrays need to have the same size !
		if (VarId.Length != Vals.Length || VarId.Length != Axis.Length)
		{
			return (false);
		}

		// Count all the variables to be sent
		try
		{
			int i = VarId.Length;  // the count of variables

			int chunk = 0;

			int sent = 0;

			while (i > 0)
			{
				// Compute the number of variables going in each packet
				chunk = i < VARWRITE_CHUNK ? i : VARWRITE_CHUNK;

				// Prepare the payload for the i_th packet
				List<Byte> payload = new List<byte>();
				for (int j = 0; j < chunk; j++)
				{
					// Add packet payload
					payload.AddRange(BitConverter.GetBytes(VarId[sent]));
					payload.AddRange(BitConverter.GetBytes(Vals[sent]));
					payload.Add((byte)Axis[sent]);
					sent++;

				}

				// Send the packet
				byte[] replyPacket = this.SendPacket(VarsGrpCommand.AxisAssignFloat, payload.ToArray());

				// Check for changes...!
				if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.AxisAssignFloat)))
					return false;

				// Decrement number of variables left to write
				i -= chunk;
			}
		}
		catch (Exception)
		{

			return false;
		}

		return (true);

	}
	/// <summary>
	/// Write the value to variable
	/// </summary>
	/// <param name="var_id">Variable Id (index).</param>
	/// <param name="value">The value to be written</param>
	/// <returns>True if successfull, false if not</returns>
	public bool WriteVar(ushort var_id, float value)
	{
		return (this.WriteVars(new ushort[] { var_id }, new float[] { value }));
	}

	/// <summary>
	/// Write several variables, in one call. This method will internally split the request in more 
	/// commands, if the requested number of variables holds more than VARWRITE_CHUNK (egale 
	/// the maximum packet size.
	/// </summary>
	/// <param name="VarId">The array of IDs (indecies) to variables.</param>
	/// <param name="Vals">The array of values were data is to be written into variables.</param>
	/// <returns>True if successfull, false if not</returns>
	public bool WriteVars(ushort[] VarId, float[] Vals)
	{
		// Check if we are allowed to write
		if (DisableWrite)
		{
			return false;
		}


		// The passed-in array has to be lager enough to hold all the requested variables !
		if (VarId.Length != Vals.Length)
		{
			for (int i = 0; i < Vals.Length; i++)
				Vals[i] = float.NaN;
			return false;
		}

		// Count all the variables to be sent
		try
		{
			int i = VarId.Length;  // the count of variables

			int chunk = 0;

			int sent = 0;

			while (i > 0)
			{
				// Compute the number of variables going in each packet
				chunk = i < VARWRITE_CHUNK ? i : VARWRITE_CHUNK;

				// Prepare the payload for the i_th packet
				List<Byte> payload = new List<byte>();
				for (int j = 0; j < chunk; j++)
				{
					payload.AddRange(BitConverter.GetBytes(VarId[sent]));
					payload.AddRange(BitConverter.GetBytes(Vals[sent++]));
				}

				// Send the packet
				byte[] replyPacket = this.SendPacket(VarsGrpCommand.AssignFloat, payload.ToArray());

				// Check for changes...!
				if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.AssignFloat)))
					return false;

				// Decrement number of variables left to write
				i -= chunk;
			}
		}
		catch (Exception)
		{

			return false;
		}

		return (true);

	}

	#endregion

	#region UNSORTED APP COMMAND GROUP

	/// <summary>
	/// Splits the script into PROG_CHUNK pieces numbered from 0. Example: 100 bytes are sent as
	/// chunk 0 (40), chunk 1 (40) and chunk 2 (20). It stops at the first failed chunk and
	/// returns false.
	/// </summary>
	public bool XmsProgramWrite(byte[] Prog)
	{
		int length = Prog.Length;
		byte chunkLength = 0;
		int chunkNum = 0;

		while (length > 0)
		{
			if (length <= PROG_CHUNK)
				chunkLength = (byte)length;
			else
				chunkLength = PROG_CHUNK;

			// The offset comes from the chunk number, not from the running length, so only the
			// last chunk can be shorter.
			byte[] buff = Prog.Skip(chunkNum * PROG_CHUNK).Take(chunkLength).ToArray();

			if (!XmsProgramWrite(buff, chunkNum))
				return (false);
			chunkNum++;
			length -= chunkLength;
		}

		return (true);
	}

	/// <summary>
	/// Payload: 2-byte chunk number (host byte order) followed by the data. Chunk numbers above
	/// 65535 wrap.
	/// </summary>
	public bool XmsProgramWrite(byte[] Prog, int Chunk)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.AddRange(BitConverter.GetBytes((ushort)Chunk));
		payloadList.AddRange(Prog);

		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramWriteExt, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SYS) || (replyPacket[2] != ((byte)SysGrpCommands.XmsProgramWriteExt)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool XmsProgramValidate()
	{
		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramValidate, null);

		// Do the checks
		bool success = false;
		// A null reply is counted as success here, and the same holds in XmsProgramDebug and
		// XmsProgramExecute.
		if ((replyPacket == null) || ((replyPacket.Length >= 4) && (replyPacket[1] == GRP_SYS) && (replyPacket[2] == ((byte)SysGrpCommands.XmsProgramValidate)) && (replyPacket[3] == (byte)CommResult.crSuccessful)))
			success = true;

		return (success);
	}

	public bool XmsProgramDebug(byte flags)
	{
		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramDebug, new byte[] { flags } );

		// Do the checks
		bool success = false;
		if ((replyPacket == null) || ((replyPacket.Length >= 4) && (replyPacket[1] == GRP_SYS) && (replyPacket[2] == ((byte)SysGrpCommands.XmsProgramDebug)) && (replyPacket[3] == (byte)CommResult.crSuccessful)))
			success = true;

		return (success);
	}

	public bool XmsProgramExecute()
	{
		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramExecute, null);

		// Do the checks
		bool success = false;
		if ((replyPacket == null) || ((replyPacket.Length >= 4) && (replyPacket[1] == GRP_SYS) && (replyPacket[2] == ((byte)SysGrpCommands.XmsProgramExecute)) && (replyPacket[3] == (byte)CommResult.crSuccessful)))
			success = true;

		return (success);
	}

	public byte[] XmsGetStack(int stack_num)
	{
		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramGetStack, new byte[] { (byte)stack_num });

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_SYS) | (replyPacket[2] != ((byte)SysGrpCommands.XmsProgramGetStack)))
			return (null);
		
		// Strips the 3-byte header and returns only the stack data.
		return (replyPacket.Skip(3).Take(replyPacket.Length - 3).ToArray());
	}

	public bool XmsProgramStop()
	{
		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramStop, null);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_SYS) | (replyPacket[2] != ((byte)SysGrpCommands.XmsProgramStop)))
			return (false);

		return (true);
	}

	public bool XmsProgramResume(byte flags)
	{
		byte[] replyPacket = this.SendPacket(SysGrpCommands.XmsProgramResume, new byte[] { flags });

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_SYS) | (replyPacket[2] != ((byte)SysGrpCommands.XmsProgramResume)))
			return (false);

		return (true);
	}

	/// <summary>
	/// Validation runs first, and a failed validation aborts the read. The script length is a
	/// 16-bit value at offset 16 of chunk 0, so chunk 0 must return at least 20 bytes. Any
	/// exception, including a null chunk, gives false with programRead left null.
	/// </summary>
	public bool XmsProgramRead(out byte[] programRead)
	{
		programRead = null;

		try
		{
			
			//Has to do this since there are comm change address issues would not be able
			//to re-identify the axis with it

			if (!XmsProgramValidate())
				return false;

			List<Byte> progList = new List<byte>();
			progList.AddRange(XmsProgramRead(0));

			if (progList.Count < 20) return (false);

			int length = BitConverter.ToInt16(progList.ToArray(), 16);
			// Each further chunk counts as PROG_CHUNK bytes. Example: a length of 100 with full
			// 40-byte chunks reads chunks 0, 1 and 2.
			int chunkLength = length > PROG_CHUNK ? PROG_CHUNK : length;

			length -= chunkLength;
			int chunkNum = 1;
			
			while (length > 0)
			{
				progList.AddRange(XmsProgramRead(chunkNum));
				chunkNum++;
				length -= chunkLength;
			}

			// The length is read again and everything past it is cut off, so padding in the last
			// chunk is dropped.
			length = BitConverter.ToInt16(progList.ToArray(), 16);
			progList.RemoveRange(length, progList.Count - length);

			programRead = progList.ToArray();
		}
		catch (Exception)
		{
			return (false);
		}
		return (true);
	}

	public bool XmsProgramRead(int chunk, out byte[] reply)
	{
		// The chunk number is sent low byte first, high byte second.
		reply = this.SendPacket(SysGrpCommands.XmsProgramReadExt, new byte[] { (byte)(chunk & 0xFF), (byte)(chunk >> 8) });

		// Do the checks
		if ((reply == null) || (reply.Length < 4) || (reply[1] != GRP_SYS) | (reply[2] != ((byte)SysGrpCommands.XmsProgramReadExt)))
			return (false);
		
		reply = reply.Skip(3).Take(reply.Length - 3).ToArray();
		
		return (true);
	}

	public byte[] XmsProgramRead(int chunk)
	{
		byte[] reply;
		if (!XmsProgramRead(chunk, out reply))
			return null;
		return reply;
	}

	/// <summary>
	/// Collects up to 100 32-bit fault entries. Request i returns (reply length − 3)/4 entries,
	/// which are appended at readIndex. The count is clamped so the total never goes past 100.
	/// Example: 16-entry replies take 7 requests, and the last one copies only 4 entries.
	/// </summary>
	public UInt32[] FaultStackRead()
	{
		UInt32[] result = new UInt32[100];
		int length = 2;
		int readIndex = 0;

		// The loop ends only once 100 entries have been stored. A reply that carries no entry
		// is refused, so readIndex always moves on.
		for (int i = 0; readIndex < 100; readIndex = readIndex + length, i++)
		{
			byte[] reply = this.SendPacket(SysGrpCommands.FaultStackRead, new byte[] { (byte)i, 0 });

			// Do the checks
			if ((reply == null) || (reply.Length < 7) || (reply[1] != GRP_SYS) | (reply[2] != ((byte)SysGrpCommands.FaultStackRead)))
				return (null);

			length = (reply.Length - 3) / 4;
			if (length > (100 - readIndex))
				length = (100 - readIndex);

			// BlockCopy offsets are in bytes, so the entry index is multiplied by 4.
			Buffer.BlockCopy(reply, 3, result, (readIndex * 4), (length * 4));
		}

		return (result);
	}

	/// <summary>
	/// Sends the content in FLASH_CHUNK pieces and stops at the first failed chunk. Example: 70
	/// bytes are sent as chunks 0, 1 and 2. The last chunk carries 6 data bytes plus 26 bytes of
	/// 0xFF. Empty content sends nothing and returns true.
	/// </summary>
	public bool FlashWrite(FlashSection FlashArea, byte[] Content)
	{
		bool result = true;

		int length = Content.Length;
		int chunkLength = 0;
		UInt16 chunkNum = 0;

		while (length > 0 & result)
		{
			if (length <= FLASH_CHUNK)
				chunkLength = (byte)length;
			else
				chunkLength = FLASH_CHUNK;

			List<byte> buff = Content.Skip(chunkNum * FLASH_CHUNK).Take(chunkLength).ToList();

			while (buff.Count() < FLASH_CHUNK) buff.Add(0xFF);

			result = FlashWrite(FlashArea, chunkNum, buff.ToArray());

			chunkNum++;
			length -= chunkLength;
		}

		return (result);
	}

	public bool FlashWrite(FlashSection FlashArea, UInt16 Chunk, byte[] Content)
	{
		List<Byte> payloadList = new List<byte>();

		// Flash writes carry the current comm address and the constant 0x5A ahead of the area
		// byte, the same prefix used by SaveParams and FlashErase.
		payloadList.Add(this.GetCommAddress());
		payloadList.Add(0x5A);
		payloadList.Add((byte)FlashArea);

		payloadList.AddRange(BitConverter.GetBytes(Chunk));
		payloadList.AddRange(Content);

		byte[] replyPacket = this.SendPacket(SysGrpCommands.FlashWrite, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SYS) || (replyPacket[2] != ((byte)SysGrpCommands.FlashWrite)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool FlashRead(FlashSection FlashArea, UInt16 Chunk, out byte[] reply)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add((byte)FlashArea);

		payloadList.AddRange(BitConverter.GetBytes(Chunk));

		reply = this.SendPacket(SysGrpCommands.FlashRead, payloadList.ToArray());

		// Do the checks
		if ((reply == null) || (reply.Length < 4) || (reply[1] != GRP_SYS) | (reply[2] != ((byte)SysGrpCommands.FlashRead) & (reply[2] != ((byte)SysGrpCommands.XmsProgramReadExt))))
			return (false);
		
		reply = reply.Skip(3).Take(reply.Length - 3).ToArray();

		return (true);
	}

	public byte[] FlashRead(FlashSection FlashArea, UInt16 chunk)
	{
		byte[] reply;
		if (!FlashRead(FlashArea, chunk, out reply))
            return null;

		return reply;
	}

	public bool FlashValidate(byte FlashArea)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(FlashArea);

		byte[] replyPacket = this.SendPacket(SysGrpCommands.FlashValidate, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SYS) || (replyPacket[2] != ((byte)(SysGrpCommands.FlashValidate))))
			return (false);
		if (replyPacket[3] != ((byte)CommResult.crSuccessful))
			return (false);


		return (true);
	}

	/// <summary>
	/// The read timeout is raised to FLASH_WRITE_TIMEOUT for this one call only and restored
	/// straight after, whatever the reply.
	/// </summary>
	public bool SaveParams(byte options)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(this.GetCommAddress());
		payloadList.Add(0x5A);
		payloadList.Add(options);

		// Store current timeout
		UInt32 timeout = this.GetReadTimeout();

		// Wait for quite a while...!
		this.SetReadTimeout(FLASH_WRITE_TIMEOUT);

		byte[] replyPacket = this.SendPacket(SysGrpCommands.SaveParams, payloadList.ToArray());

		// Hardware and Software reset the device before resetting the timeout.
		// The timeout has to be larger as we're currently writing to Flash
		this.SetReadTimeout(timeout);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);

		if ((replyPacket[1] != GRP_SYS) || (replyPacket[2] != ((byte)SysGrpCommands.SaveParams)))
			return (false);

		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool RestoreFromFlash()
	{
		// The power-up state is what a software reset gives; the device answers again once it has
		// restarted.
		ForcedSoftwareReset(0x6767);
		for (int i = 0; i < 20; i++)
			if (SendPacket(SysGrpCommands.GetAxisNum) != null)
				return true;
		return false;
	}

	/// <summary>
	/// The gyro type is the first byte after the header.
	/// </summary>
	public bool GetGyroType(ref int gyro_type)
	{
		byte[] replyPacket = this.SendPacket( SysGrpCommands.GetGyroType, null );

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_SYS) || (replyPacket[2] != ((byte)SysGrpCommands.GetGyroType)))
			return (false);

		gyro_type = replyPacket[3];

		return (true);
	}


	/// <summary>
	/// Erasing uses the same extended timeout as SaveParams. The previous timeout is restored
	/// before the reply is checked.
	/// </summary>
	public bool FlashErase(FlashSection FlashArea)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(this.GetCommAddress());
		payloadList.Add(0x5A);
		payloadList.Add((byte)FlashArea);

		// Store current timeout
		UInt32 timeout = this.GetReadTimeout();

		// Wait for quite a while...!
		this.SetReadTimeout(FLASH_WRITE_TIMEOUT);

		byte[] replyPacket = this.SendPacket(SysGrpCommands.FlashErase, payloadList.ToArray());

		// Hardware and Software reset the device before resetting the timeout.
		// The timeout has to be larger as we're currently writing to Flash
		this.SetReadTimeout(timeout);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);

		if ((replyPacket[1] != GRP_SYS) || (replyPacket[2] != ((byte)SysGrpCommands.FlashErase)))
			return (false);

		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Reset the device
	/// </summary>
	/// <param name="ResetEnableId">Reset is enabled if is the correct value.</param>
	/// <returns>Always true.</returns>
	public bool ForcedSoftwareReset(UInt16 ResetEnableId)
	{
		if (ResetEnableId == 0x6767)
		{
			// Send the reset command. The device will respond with "Success", however, about 20 ms later it will
			// get reseted. The response can thus get lost, depending on the inter packet timeout.
			this.SendPacket(SysGrpCommands.SwReset);
		}

		return (true);
	}
	#endregion

	#region SERVO GROUP 

	/// <summary>
	/// Sends a 4-byte float with no axis byte. The overload below appends one.
	/// </summary>
	public bool Move(float pos)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.AddRange(BitConverter.GetBytes(pos));

		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Move, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Move)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Open Loop command to axis...!
	/// </summary>
	/// <param name="pos">Command force</param>
	/// <param name="axis">Axis</param>
	/// <returns>True if nomminal</returns>
	public bool Move(float pos, int axis)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.AddRange(BitConverter.GetBytes(pos));
		payloadList.Add((byte)axis);

		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Move, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Move)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Configures the PID loop running on the axis...!
	/// </summary>
	/// <param name="axis">Axis to configure</param>
	/// <param name="parameters"></param>
	/// <returns></returns>
	public bool Config(byte axis, double[] parameters)
	{
		List<Byte> payloadList = new List<byte>();

		// Step 1: First add axis number
		payloadList.Add(axis);

		// Step 2: Add configuration index

		payloadList.AddRange(BitConverter.GetBytes((UInt16)parameters[0]));

		// Step 3: ...and the data
		for (int i = 1; i < parameters.Length; i++)
			payloadList.AddRange(BitConverter.GetBytes((float)parameters[i]));

		// Send the packet
		byte[] reply = this.SendPacket(ServoGrpCommand.Config, payloadList.ToArray());

		// Check the packet
		if ((reply == null) || (reply.Length < 4))
			return (false);
		if ((reply[1] != GRP_SERVO) || (reply[2] != ((byte)ServoGrpCommand.Config)))
			return (false);
		if (reply[3] != ((byte)CommResult.crSuccessful))
			return (false);

		// Return true since it works...!
		return (true);

	}
	/// <summary>
	/// Switches to open loop mode, if successfull return true.
	/// </summary>
	/// <param name="command">Axis.</param>
	/// <returns>True</returns>
	public bool OpenLoop(float command)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.AddRange(BitConverter.GetBytes(command));

		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Openloop, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Openloop)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool OpenLoop(float command, Int32 axis)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.AddRange(BitConverter.GetBytes(command));

		payloadList.Add((byte)axis);

		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Openloop, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Openloop)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// A null reply counts as success here. Only a reply that arrives with a wrong header or result
	/// gives false.
	/// </summary>
	public bool VelocityLoop(float command, Int32 axis)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.AddRange(BitConverter.GetBytes(command));

		payloadList.Add((byte)axis);

		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Velocityloop, payloadList.ToArray());

		// Do the checks. Velocity Axis Command responds with an empty payload
		if ((replyPacket != null) && ((replyPacket.Length < 4)
			|| (replyPacket[1] != GRP_SERVO)
			|| (replyPacket[2] != (byte)ServoGrpCommand.Velocityloop)
			|| (replyPacket[3] != (byte)CommResult.crSuccessful)))
			return false;

		return (true);
	}

	/// <summary>
	/// Enable servo loops on a device.
	/// </summary>
	/// <returns></returns>
	public bool Enable()
	{
		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Enable);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Enable)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Disable servo loops on a device.
	/// </summary>
	/// <returns></returns>
	public bool Disable()	{

		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Disable);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Disable)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Stop servos
	/// </summary>
	/// <returns></returns>
	public bool Kill()
	{
		byte[] replyPacket = this.SendPacket(ServoGrpCommand.Kill);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);

		if ((replyPacket[1] != GRP_SERVO) || (replyPacket[2] != ((byte)ServoGrpCommand.Kill)))
			return (false);

		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);
		

		return (true);
	}

	#endregion



	#region APPLICATION GROUP

	/// <summary>
	/// Returns 0 when the reply is missing or the header does not match, so 0 is also the failure
	/// value.
	/// </summary>
	public int GetOperationMode()
	{
		byte[] packet = this.SendPacket( AppGrpCommand.SetControlMode, null);

		if((packet == null) || (packet.Length < 4) || (packet[1] != GRP_APP) || (packet[2] != (byte)AppGrpCommand.SetControlMode))
			return 0;

		return packet[3];
	}

	public bool SetOperationMode( int mode )
	{
		// Truncates the mode to a single byte.
		byte[] replyPacket = this.SendPacket( AppGrpCommand.SetControlMode, new byte[1] { (byte)mode } );

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != (byte)AppGrpCommand.SetControlMode))
			return (false);

		return (true);
	}

	public bool CheckGyroType(ref int gyro_type)
	{
		byte[] replyPacket = this.SendPacket( AppGrpCommand.CheckGyroType, null );

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.CheckGyroType)))
			return (false);

		gyro_type = replyPacket[3];

		return (true);
	}

	/// <summary>
	/// The reply check has no effect. The method never reports failure.
	/// </summary>
	public void GyroWriteReg(byte addr, byte data)
	{
		List<byte> payload = new List<byte>();
		payload.Add( addr );
		payload.Add( data );

		byte[] replyPacket = this.SendPacket( AppGrpCommand.GyroDebug, payload.ToArray());

		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.GyroDebug)))
			return;
	}

	/// <summary>
	/// Read Gyro Register value
	/// </summary>
	/// <param name="addr">Gyro register address.</param>
	/// <param name="data">Data byte.</param>
	/// <returns>True on successful execution. False if not.</returns>
	public bool GyroReadReg(byte addr, out byte data)
	{
		List<byte> payload = new List<byte>();
		payload.Add(addr);

		byte[] replyPacket = this.SendPacket(AppGrpCommand.GyroDebug, payload.ToArray());

		data = 0;

		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.GyroDebug)))
			return (false);

		data = replyPacket[3];

		return (true);
	}
	

	/// <summary>
	/// Calibrate the Internal Gyro incl. Drift Compensation
	/// </summary>
	/// <param name="cfg">0x00 start gyro calibration</param>
	/// <param name="value">samples to acquire</param>
	/// <returns>true if calibration running</returns>
	public bool GyroCalibrate(byte cfg, ushort value)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(cfg);
		// Payload: config byte followed by the sample count, little-endian on the usual platforms.
		payloadList.AddRange(BitConverter.GetBytes(value));

		byte[] replyPacket = this.SendPacket(AppGrpCommand.GyroCalibration, payloadList.ToArray());

		// Do the checks

		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.GyroCalibration)))
			return (false);
		return (true);
	}

	public bool GyroDriftEnabled(byte cfg)
	{
		byte[] replyPacket = this.SendPacket(AppGrpCommand.GyroDriftEnable, new byte[] { cfg });

		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.GyroDriftEnable)))
			return (false);

		return (true);
	}

	public bool GyroSetDrift(byte GyroIdx, byte axisIdx, float c0, float c1, float c2)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(GyroIdx);
		payloadList.Add(axisIdx);

		payloadList.AddRange(BitConverter.GetBytes(c0));
		payloadList.AddRange(BitConverter.GetBytes(c1));
		payloadList.AddRange(BitConverter.GetBytes(c2));

		byte[] replyPacket = this.SendPacket(AppGrpCommand.GyroDriftParam, payloadList.ToArray());

		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.GyroDriftParam)))
			return (false);

		return (true);
	}

	/// <summary>
	/// The same command as GyroSetDrift, but the payload carries only indexes. The reply must hold
	/// three floats at offsets 3, 7 and 11, so at least 15 bytes.
	/// </summary>
	public bool GyroGetDrift(byte GyroIdx, byte axisIdx, out float c0, out float c1, out float c2)
	{
		List<Byte> payloadList = new List<byte>();
		payloadList.Add(GyroIdx);
		payloadList.Add(axisIdx);

		byte[] replyPacket = this.SendPacket(AppGrpCommand.GyroDriftParam, payloadList.ToArray());

		if ((replyPacket == null) || (replyPacket.Length < 15) || (replyPacket[1] != GRP_APP) || (replyPacket[2] != ((byte)AppGrpCommand.GyroDriftParam)))
		{
			c0 = c1 = c2 = 0;
			return (false);
		}

		c0 = BitConverter.ToSingle(replyPacket, 3);
		c1 = BitConverter.ToSingle(replyPacket, 7);
		c2 = BitConverter.ToSingle(replyPacket, 11);

		return (true);
	}
	#endregion

	#region GENERIC LINKS APP CALLS

	public bool BridgeGetChannelIndex(out byte index)
	{
		byte[] replyPacket = this.SendPacket(LinkGrpCommands.GetChannelIndex, null);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_LINK) || (replyPacket[2] != ((byte)LinkGrpCommands.GetChannelIndex)))
		{
			index = 0;
			return false;
		}

		index = replyPacket[3];

		return true;
	}

	public bool BridgeGetChannelType(byte index, out byte type)
	{
		byte[] replyPacket = this.SendPacket(LinkGrpCommands.GetChannelType, new byte[] { index });

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_LINK) || (replyPacket[2] != ((byte)LinkGrpCommands.GetChannelType)))
		{
			type = 0;
			return false;
		}

		type = replyPacket[3];

		return true;
	}

	public bool BridgeBufferWrite(byte channel, byte index, List<byte> data)
	{
		List<byte> payload = new List<byte>(data);

		payload.Insert(0, index);
		payload.Insert(0, channel);

		byte[] replyPacket = this.SendPacket(LinkGrpCommands.BufferWrite, payload.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_LINK) || (replyPacket[2] != ((byte)LinkGrpCommands.BufferWrite)) || (replyPacket[3] != (byte)CommResult.crSuccessful))
			return (false);

		return true;
	}

	/// <summary>
	/// buff is first used as the request payload (channel, index, length). On success it is
	/// replaced with the reply minus its 4-byte header, so it holds at least length bytes.
	/// </summary>
	public bool BridgeBufferRead(byte channel, byte index, byte length, out List<byte> buff)
	{
		buff = new List<byte>();

		buff.Insert(0, length);
		buff.Insert(0, index);
		buff.Insert(0, channel);

		byte[] replyPacket = this.SendPacket(LinkGrpCommands.BufferRead, buff.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < (4 + length)) || (replyPacket[1] != GRP_LINK) || (replyPacket[2] != ((byte)LinkGrpCommands.BufferRead)) || (replyPacket[3] != (byte)CommResult.crSuccessful))
			return (false);

		buff = new List<byte>(replyPacket);
		buff.RemoveRange(0, 4);

		return true;
	}

	#endregion

	#region CAMERA GROUP


	private CommResult SendCameraCommand(CameraGrpCommand cgc, byte cfg, List<byte> payload = null)
	{
		List<byte> data = new List<byte>();
		return SendCameraCommand(cgc, cfg, ref data, payload);
	}

    /// <summary>
    /// When a payload is given, cfg is inserted at its front, which changes the caller's list. With
    /// no payload, cfg alone is sent. Only the header is checked, not the result byte. retData gets
    /// the reply without its 3-byte header.
    /// </summary>
    private CommResult SendCameraCommand(CameraGrpCommand cgc, byte cfg, ref List<byte> retData, List<byte> payload = null)
    {
        byte[] replyPacket;

        // Check if we are writing is allowed
        if (DisableWrite)
            return CommResult.crWriteDisabled;

        // Do the checks
        try
        {
            if (payload != null)
            {
                payload.Insert(0, cfg);
                replyPacket = this.SendPacket(cgc, payload.ToArray());
            }
            else
                replyPacket = this.SendPacket(cgc, new byte[] { cfg });
        }
        catch (Exception)
        {
            return (CommResult.crUnknownError);
        }

        if ((replyPacket == null) || (replyPacket.Length < 4))
            return (CommResult.crUnknownError);
        if ((replyPacket[1] != GRP_CAMERA) || (replyPacket[2] != (byte)cgc))
            return (CommResult.crUnknownError);

        if (retData != null)
        {
            retData = replyPacket.ToList();
            retData.RemoveRange(0, 3);
        }

        return (CommResult.crSuccessful);
    }

	private CommResult GetCameraCommandRaw(CameraGrpCommand cgc, out List<byte> data)
	{
		try
		{
			// A null reply makes ToList throw, and that is reported as crUnknownError.
			data = SendPacket(cgc).ToList();
		}
		catch (Exception)
		{
			data = null;
			return CommResult.crUnknownError;
		}
		return CommResult.crSuccessful;
	}

	private CommResult GetCameraCommand(CameraGrpCommand cgc, out List<byte> data)
	{
		return GetCameraCommand(cgc, null, out data);
	}

	/// <summary>
	/// The 3-byte header is removed without checking group or command. A reply shorter than 3 bytes
	/// throws and is reported as an error.
	/// </summary>
	private CommResult GetCameraCommand(CameraGrpCommand cgc, List<byte> param, out List<byte> data)
	{
		try
		{
			if (param == null)
				data = SendPacket(cgc).ToList();
			else
				data = SendPacket(cgc, param.ToArray()).ToList();
			// remove first 3 bytes, it's not important
			data.RemoveRange(0, 3);
		}
		catch (Exception)
		{
			data = null;
			return CommResult.crUnknownError;
		}
		return CommResult.crSuccessful;
	}

	/// <summary>
	/// The low three bits of the first data byte carry the shared flags: bit 0 Overlay, bit 1 Font,
	/// bit 2 TenSec. On success the header is removed, so payload[0] is that status byte.
	/// </summary>
	public CommResult GetCameraCommand(CameraGrpCommand cgc, out bool Overlay, out bool Font, out bool TenSec, ref  List<Byte> payload)
	{
		// Do the checks
		if ((GetCameraCommandRaw(cgc, out payload) != CommResult.crSuccessful) || (payload.Count < 4) || (payload[1] != GRP_CAMERA) || (payload[2] != (byte)cgc))
		{
			Overlay = false;
			Font = false;
			TenSec = false;
			return (CommResult.crUnknownError);
		}

		Overlay = (payload[3] & 1) > 0;
		Font = (payload[3] & 2) > 0;
		TenSec = (payload[3] & 4) > 0;

		payload.RemoveRange(0, 3);

		return (CommResult.crSuccessful);
	}

	public CommResult GetCameraCommand(CameraGrpCommand cgc, out bool Overlay, out bool Font, out bool TenSec)
	{
		List<Byte> payload = new List<byte>();
		return GetCameraCommand(cgc, out Overlay, out Font, out TenSec, ref payload);
	}

	
	public bool GetCameraType(ref int camera_type)
	{
		byte[] replyPacket = this.SendPacket(CameraGrpCommand.GetCamType);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_CAMERA) || (replyPacket[2] != ((byte)CameraGrpCommand.GetCamType)))
			return (false);

		camera_type = replyPacket[3];

		return (true);
	}

	public bool CheckCameraType(ref int camera_type)
	{
		byte[] replyPacket = this.SendPacket(CameraGrpCommand.CheckCamType);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_CAMERA) || (replyPacket[2] != ((byte)CameraGrpCommand.CheckCamType)))
			return (false);

		camera_type = replyPacket[3];

		return (true);
	}

	

	public CommResult CameraBypassWrite(byte address, List<Byte> data)
	{
        List<Byte> retData = new List<Byte>();

        // Success also needs the first returned data byte to equal the bypass device code. An
        // empty reply data list would throw here.
        if (SendCameraCommand(CameraGrpCommand.WriteRegister, address, ref retData, data) == CommResult.crSuccessful)
            if (retData[0] == (UInt16)CameraBypassDevices.cbdDGC301)
                return (CommResult.crSuccessful);
		
        return (CommResult.crUnknownError);
	}

    public CommResult CameraBypassRead(byte address, out List<byte> data, byte length, byte? device = null)
    {
        List<Byte> payload = new List<byte>();

        payload.Add(address);
        payload.Add(length);

        // The optional device byte is appended only when it is given, so the payload is 2 or 3
        // bytes.
        if (device != null)
            payload.Add(Convert.ToByte(device));

        return (GetCameraCommand(CameraGrpCommand.ReadRegister, payload, out data));
    }

	/// <summary>
	/// set Camera config 
	/// cfg = 1: set fov1
	/// cfg = 2: set fov2
	/// cfg = 3: set fov3
	/// cfg = 4: set fov4
	/// cfg = 5: set fovElectr
	/// </summary>
	/// <param name="cfg"></param>
	/// <returns></returns>
	public CommResult SetFov(byte cfg)
	{
		return SendCameraCommand(CameraGrpCommand.Fov, cfg, null);
	}

	/// <summary>
	/// returns current fov in cfg
	/// cfg = 1: fov1
	/// cfg = 2: fov2
	/// cfg = 3: fov3
	/// cfg = 4: fov4
	/// cfg = 5: fovElectr
	/// </summary>
	/// <param name="cfg"></param>
	/// <returns></returns>
	public CommResult GetFov(out bool Overlay, out bool Font, out bool TenSec, out byte cfg)
	{
		List<byte> data = new List<byte>();
		CommResult result = GetCameraCommand(CameraGrpCommand.Fov, out Overlay, out Font, out TenSec, ref data);
		// The setting sits above the three flag bits. Example: a status byte of 0x1D gives cfg 3
		// with Overlay and TenSec set.
		cfg = (result == CommResult.crSuccessful) ? (byte)(data[0] >> 3) : (byte)0;
		return result;
	}

	/// <summary>
	/// set Camera orientation
	/// cfg = 0: normal orientation
	/// cfg = 1: default orientation
	/// </summary>
	/// <param name="cfg"></param>
	/// <returns></returns>
	public CommResult SetOrientation(byte cfg)
	{
		return SendCameraCommand(CameraGrpCommand.VideoOrientation, cfg);
	}


	/// <summary>
	/// returns current Camera orientation
	/// cfg = 0: normal orientation
	/// cfg = 1: default orientation
	/// </summary>
	/// <param name="cfg"></param>
	/// <returns></returns>
	public CommResult GetOrientation(out bool Overlay, out bool Font, out bool TenSec, out byte cfg)
	{
		List<byte> data = new List<byte>();
		CommResult result = GetCameraCommand(CameraGrpCommand.VideoOrientation, out Overlay, out Font, out TenSec, ref data);
		cfg = (result == CommResult.crSuccessful) ? (byte)(data[0] >> 3) : (byte)0;
		return result;
	}

	/// <summary>
	/// set hot area index
	/// </summary>
	/// <param name="cfg">hot area index</param>
	/// <returns></returns>
	public CommResult SetHotAreaCfg(byte cfg)
	{
		return SendCameraCommand(CameraGrpCommand.HotAreaColor, cfg, null);
	}

	/// <summary>
	/// returns current hot area index
	/// </summary>
	/// <param name="cfg"></param>
	/// <returns></returns>
	public CommResult GetHotAreaCfg(out bool Overlay, out bool Font, out bool TenSec, out byte cfg)
	{
		List<byte> data = new List<byte>();
		CommResult result = GetCameraCommand(CameraGrpCommand.HotAreaColor, out Overlay, out Font, out TenSec, ref data);
		cfg = (result == CommResult.crSuccessful) ? (byte)(data[0] >> 3) : (byte)0;
		return result;
	}

	public void SaveNuc()
	{
		SendCameraCommand(CameraGrpCommand.SaveNuc, 0x00, null);
	}

	public void SetNuc()
	{
		SendCameraCommand(CameraGrpCommand.Nuc, 0x00, null);
	}

	public void SetNuc(byte cfg, byte active, UInt16 interval)
	{
		List<byte> payload = new List<byte>();
		payload.Add(active);
		payload.AddRange(BitConverter.GetBytes(interval));
		SendCameraCommand(CameraGrpCommand.Nuc, cfg, payload);
	}

	public byte[] GetNuc()
	{
		byte[] replyPacket = this.SendPacket(CameraGrpCommand.Nuc);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_CAMERA) || (replyPacket[2] != ((byte)CameraGrpCommand.Nuc)))
			return (null);

		return (replyPacket.Skip(3).Take(replyPacket.Length - 3).ToArray());
	}

	public CommResult SetNg60Angles(byte cfg)
	{
		return SendCameraCommand(CameraGrpCommand.Ng60Angles, cfg);
	}

	public CommResult GetNg60Angles(out bool Overlay, out bool Font, out bool TenSec)
	{
		return GetCameraCommand(CameraGrpCommand.Ng60Angles, out Overlay, out Font, out TenSec);
	}

	public CommResult SetCrosshair(byte cfg)
	{
		return SendCameraCommand(CameraGrpCommand.Crosshair, cfg);
	}

	public CommResult GetCrosshair(out bool Overlay, out bool Font, out bool TenSec)
	{
		return GetCameraCommand(CameraGrpCommand.Crosshair, out Overlay, out Font, out TenSec);
	}

	public CommResult SetOsd(byte cmd)
	{
		return SendCameraCommand(CameraGrpCommand.Osd, cmd);
	}

	public CommResult SetAex(byte cfg, byte value)
	{
		// Only value is sent, in the cfg position. The cfg parameter is not used.
		return SendCameraCommand(CameraGrpCommand.Aex, value);
	}

	public CommResult GetAex(out byte value)
	{
		List<byte> data;
		CommResult result = GetCameraCommand(CameraGrpCommand.Aex, out data);
		if (result == CommResult.crSuccessful)
			value = data[1];
		else
			value = 0;
		return result;
	}

	public CommResult Set3Dnr(byte cfg, byte level, byte weightFactor, byte weightLevel)
	{
		List<byte> payload = new List<byte>();
		payload.Add(level);
		payload.Add(weightFactor);
		payload.Add(weightLevel);
		return SendCameraCommand(CameraGrpCommand.Dnr, cfg, payload);
	}

	public CommResult Get3Dnr(out bool enabled, out bool auto, out byte level, out byte weightFactor, out byte weightLevel)
	{
		List<byte> data;
		CommResult result = GetCameraCommand(CameraGrpCommand.Dnr, out data);
		if (result == CommResult.crSuccessful)
		{
			// The shift binds tighter than &, so these test bits 3 and 4 of the status byte: bit 3
			// enabled, bit 4 auto.
			enabled = ((data[0] >> 3 & 0x01) > 0);
			auto = ((data[0] >> 3 & 0x02) > 0);
			level = data[1];
			weightFactor = data[2];
			weightLevel = data[3];
		}
		else
		{
			enabled = false;
			auto = false;
			level = 0;
			weightFactor = 0;
			weightLevel = 0;
		}
		return result;
	}

	public CommResult SetCvbs(byte cfg, byte value)
	{
		// As with SetAex, value takes the cfg byte and cfg is not used.
		return SendCameraCommand(CameraGrpCommand.Cvbs, value);
	}

	public CommResult GetCvbs(out byte value)
	{
		List<byte> data;
		CommResult result = GetCameraCommand(CameraGrpCommand.Cvbs, out data);
		if (result == CommResult.crSuccessful)
			value = data[1];
		else
			value = 0;
		return result;
	}

	public CommResult SetShutter(byte cfg)
	{
		return SendCameraCommand(CameraGrpCommand.Shutter, cfg);
	}

	public CommResult GetShutter(out byte data)
	{
		List<byte> data_list;
		CommResult result = GetCameraCommand(CameraGrpCommand.Shutter, out data_list);
		if (result == CommResult.crSuccessful)
			data = (byte)(data_list[0] >> 3);
		else
			data = 0;
		return result;
	}

	public CommResult SetLaserPower(byte cfg, byte level)
	{
		List<byte> payload = new List<byte>();
		payload.Add(level);
		return SendCameraCommand(CameraGrpCommand.LaserPower, cfg, payload);
	}

	public CommResult GetLaserPower(out byte level)
	{
		List<byte> data;
		CommResult result = GetCameraCommand(CameraGrpCommand.LaserPower, out data);
		if (result == CommResult.crSuccessful)
			level = data[0];
		else
			level = 0;
		return result;
	}

	public CommResult SetLaserFreq(byte cfg, UInt16 freq)
	{
		List<byte> payload = new List<byte>();
		payload.AddRange(BitConverter.GetBytes(freq));
		return SendCameraCommand(CameraGrpCommand.LaserFreq, cfg, payload);
	}

	public CommResult GetLaserFreq(out byte cfg, out UInt16 freq)
	{
		List<byte> data;
		CommResult result = GetCameraCommand(CameraGrpCommand.LaserFreq, out data);
		if (result == CommResult.crSuccessful)
		{
			cfg = data[0];
			// The frequency is sent low byte first, so it is rebuilt from data[1] low and data[2]
			// high. Example: 0xE8 0x03 gives 1000.
			freq = (UInt16)(data[1] | (data[2] << 8));
		}
		else
		{
			cfg = 0;
			freq = 0;
		}
		return result;
	}


	#endregion


	#region BOOT GROUP

	public bool CallBootLoader()
	{
		byte[] replyPacket = this.SendPacket(BootGrpCommands.CallBootLoader);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_BOOT) || (replyPacket[2] != ((byte)BootGrpCommands.CallBootLoader)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool CallApplication()
	{
		byte[] replyPacket = this.SendPacket(BootGrpCommands.CallApplication);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_BOOT) || (replyPacket[2] != ((byte)BootGrpCommands.CallApplication)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Raw boot data. The reply is returned unchecked, and may be null.
	/// </summary>
	public byte[] SendBootPacket(byte[] data)
	{
		byte[] replyPacket = this.SendPacket(BootGrpCommands.DataPacket, data);
		return replyPacket;
	}

	#endregion

	#region MONITORING POINT
	public bool ScopeDisable()
	{
		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeDisable);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeDisable)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool ScopeEnable(byte port, UInt32 baudrate, UInt16 dilution)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(port);
		// Payload: port byte, 4-byte baud rate, 2-byte dilution.
		payloadList.AddRange(BitConverter.GetBytes(baudrate));
		payloadList.AddRange(BitConverter.GetBytes(dilution));

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeEnable, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeEnable)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	public bool ScopeGetStatus(out bool enabled, out int channelsCount, out int dilution, out UInt32 baudrate)
	{
		// With no payload, the enable command returns the status. Dilution is read at offset 5 and
		// the baud rate at 7, so the reply needs 11 bytes.
		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeEnable);

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 11) || (replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeEnable)))
		{
			enabled = false;
			channelsCount = 0;
			dilution = 0;
			baudrate = 0;
			return (false);
		}

		enabled = replyPacket[3] > 0;
		channelsCount = replyPacket[4];
		dilution = BitConverter.ToUInt16(replyPacket, 5);
		baudrate = BitConverter.ToUInt32(replyPacket, 7);

		return (true);
	}

	/// <summary>
	/// Scope channel configuration command
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="axis"></param>
	/// <param name="varId"></param>
	/// <param name="config"></param>
	/// <returns></returns>
	public bool ScopeConfigChannel(byte channel, byte axis, UInt16 varId, UInt16 config)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(channel);
		payloadList.Add(axis);
		payloadList.AddRange(BitConverter.GetBytes(varId));
		payloadList.AddRange(BitConverter.GetBytes(config));

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeConfig, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeConfig)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Remove/Erase/Clean-up the channel configuration
	/// </summary>
	/// <param name="channel"></param>
	/// <returns></returns>
	public bool ScopeRemoveChannel(byte channel)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(channel);
		// A channel configuration with the second byte set to 0 clears it. This is shorter than
		// the full configure payload.
		payloadList.Add(0);

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeConfig, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4))
			return (false);
		if ((replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeConfig)))
			return (false);
		if (replyPacket[3] != (byte)CommResult.crSuccessful)
			return (false);

		return (true);
	}

	/// <summary>
	/// Scope Channel configuration retrieval
	/// </summary>
	/// <param name="channel"></param>
	/// <param name="axis"></param>
	/// <param name="varId"></param>
	/// <param name="config"></param>
	/// <returns></returns>
	public bool ScopeGetChannel(byte channel, out byte axis, out UInt16 varId, out UInt16 config)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(channel);

		// Sending only the channel reads the configuration back: axis at 3, variable id at 4,
		// config at 6.
		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeConfig, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 8) || (replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeConfig)))
		{
			axis = 0;
			varId = 0;
			config = 0;
			return (false);
		}

		axis = replyPacket[3];
		varId = BitConverter.ToUInt16(replyPacket, 4);
		config = BitConverter.ToUInt16(replyPacket, 6);

		return (true);
	}

	/// <summary>
	/// Activate/Deactivate Scope channels
	/// </summary>
	/// <param name="active"></param>
	/// <returns></returns>
	public bool ScopeActivate(bool active)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(Convert.ToByte(active));

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeActive, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeActive)))
			return (false);

		return (true);
	}

	public bool ScopeActivate(bool active, byte status)
	{
		List<Byte> payloadList = new List<byte>();

		payloadList.Add(Convert.ToByte(active));
		payloadList.Add(status);

		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeActive, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeActive)))
			return (false);

		return (true);
	}

	public bool ScopeGetActive(out bool active)
	{
		List<Byte> payloadList = new List<byte>();

		// An empty payload queries the state instead of setting it.
		byte[] replyPacket = this.SendPacket(VarsGrpCommand.ScopeActive, payloadList.ToArray());

		// Do the checks
		if ((replyPacket == null) || (replyPacket.Length < 4) || (replyPacket[1] != GRP_VARS) || (replyPacket[2] != ((byte)VarsGrpCommand.ScopeActive)))
		{
			active = false;
			return (false);
		}

		active = (replyPacket[3] > 0);

		return (true);
	}
	#endregion
}
