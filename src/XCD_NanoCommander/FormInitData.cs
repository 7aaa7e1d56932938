/*
 * Backs a window that shows and edits the controller's non-volatile flash data next to its RAM
 * values: configuration words, per-axis variables, program size and checksum, an encoder error
 * table and a 2D Hall table. On load it builds each grid's DataTable, and the first three builders
 * append the variable ids they need to one shared VarList, whose positions the row-to-id offsets
 * rely on. A worker thread then reads both flash sections and axis 0's RAM. The UI thread decodes
 * the flash records into the Flash columns and the RAM values into the RAM columns. Saving either
 * asks the XCD2 family to save by option bits, or builds a record image with EncodeFlash and
 * erases and rewrites the section.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using XCD2_NanoCommander.Forms;

namespace XCD_NanoCommander
{
  public partial class FormInitData : Form
  {
    /// <summary>
    /// Cap on the points the encoder table import accepts; a file with a 101st point is rejected
    /// whole.
    /// </summary>
    const int MAX_ERRORPOINTS = 100;

    //data about value Drive Mode
    static string[] DriveModes = new string[] { "Normal", "Linear (AB5)" };

    /// <summary>
    /// Values for the IO_n rows: a cleared bit in word 905 shows Input, a set bit shows Output.
    /// </summary>
    static string[] IoDirs = new string[] { "Input", "Output" };
    /// <summary>
    /// Three states for the limit switch and stop rows, which span two words; VarList2FlashVarTable
    /// picks the index from one bit of each word.
    /// </summary>
    static string[] SafModes = new string[] { "Disable", "Active Low", "Active High" };

    /// <summary>
    /// Rows of the Configuration tab, each naming a variable id, a bit offset and a bit count. A
    /// count of 1 maps one bit to a check box or a two-item list, and 32 takes the whole word as a
    /// number. For example, IO_2 reads bit 2 of word 905, and its default is Output.
    /// </summary>
    static ConfTblRowDesc[] ConfTblDesc = new ConfTblRowDesc[] 
    {
      new ConfTblRowCheckDesc("Do not stop on error", 900, 14, 1, null, false),
      new ConfTblRowListDesc("IO_0", IoDirs, null, 905, 0, 1, null, IoDirs[0]),
      new ConfTblRowListDesc("IO_1", IoDirs, null, 905, 1, 1, null, IoDirs[0]),
      new ConfTblRowListDesc("IO_2", IoDirs, null, 905, 2, 1, null, IoDirs[1]),
      new ConfTblRowListDesc("IO_3", IoDirs, null, 905, 3, 1, null, IoDirs[1]),
      new ConfTblRowListDesc("IO_4", IoDirs, null, 905, 4, 1, null, IoDirs[0]),
      new ConfTblRowListDesc("IO_5", IoDirs, null, 905, 5, 1, null, IoDirs[0]),
      new ConfTblRowListDesc("IO_6", IoDirs, null, 905, 6, 1, null, IoDirs[0]),
      new ConfTblRowListDesc("IO_7", IoDirs, null, 905, 7, 1, null, IoDirs[0]),
      new ConfTblRowIntDesc("UART0 Communication Address", 990, 0, 32, 0),
      new ConfTblRowIntDesc("UART1 Communication Address", 991, 0, 32, 0),
      new ConfTblRowIntDesc("IIC Communication Address", 992, 0, 32, 0xA4),
      new ConfTblRowIntDesc("SPI Communication Address", 993, 0, 32, 0),
    };

    /// <summary>
    /// Rows at the top of the Flash Variables tab, repeated for each axis. Drive Mode lists its
    /// values reversed, so bit 16 of word 900 clear shows Linear (AB5) and set shows Normal. The
    /// three safety rows have a count of 0xFFFF, which makes them read bit oBit of word 902 and of
    /// word 903 together.
    /// </summary>
    static ConfTblRowDesc[] VarsTblDesc = new ConfTblRowDesc[] 
    {
      new ConfTblRowListDesc("Drive Mode", DriveModes, null, 900, 16, 1, new object[]{DriveModes[1],DriveModes[0]}, DriveModes[0]),
      new ConfTblRowCheckDesc("Inverse Drive Output", 900, 19, 1, null, false),
      new ConfTblRowCheckDesc("Inverse Feedback", 900, 18, 1, null, false),
      new ConfTblRowCheckDesc("Enable BiQuad 1 Filter", 900, 12, 1, null, false),
      new ConfTblRowCheckDesc("Enable BiQuad 2 Filter", 900, 13, 1, null, false),
      new ConfTblRowCheckDesc("Simulate Motor", 900, 20, 1, null, false),
      new ConfTblRowListDesc("Negative Limit Switch", SafModes, null, 902, 0, 0xffff, null, SafModes[1]),
      new ConfTblRowListDesc("Positive Limit Switch", SafModes, null, 902, 1, 0xffff, null, SafModes[1]),
      new ConfTblRowListDesc("Emergency Stop", SafModes, null, 902, 2, 0xffff, null, SafModes[1]),
    };

    /// <summary>
    /// The whole encoder compensation record, header included, as last decoded from flash;
    /// EncodeFlash writes it back when neither encoder option is chosen.
    /// </summary>
    private byte[] RetainedSections;
    /// <summary>
    /// Parameters holds the Variables payload without its 8-byte header, and Xms holds the program
    /// payload. Both are emptied when a Vars section decode starts, and GetFlashOptions treats a
    /// length of 0 as nothing in flash.
    /// </summary>
    private byte[] Parameters, Xms;
    /// <summary>
    /// When set, word 905 is read as a float's numeric value instead of as its bit pattern.
    /// </summary>
    private bool Xcd2Family;

    /// <summary>
    /// Parallel arrays of variable ids and float values: Vals[i] belongs to Ids[i]. Many slots hold
    /// raw 32-bit words in float form, which callers read back with BitConverter.
    /// </summary>
    private class VarList
    {
      public ushort[] Ids;
      public float[] Vals;

      public VarList() { Ids = new ushort[0]; Vals = new float[0]; }
      public VarList(ushort[] aIds, float[] aVals) { Ids = aIds; Vals = aVals; }
      public VarList(ushort[] aIds) { Ids = aIds; Vals = new float[Ids.Length]; }
      public VarList(int Count) { Ids = new ushort[Count]; Vals = new float[Count]; }

      /// <summary>
      /// Appends another list's ids and values after the current ones and grows both arrays; byte
      /// offsets are counts times 2 for ids and times 4 for values.
      /// </summary>
      public void Concat(VarList V)
      {
        Array.Resize(ref Ids, Ids.Length + V.Ids.Length);
        Array.Resize(ref Vals, Vals.Length + V.Vals.Length);
        Buffer.BlockCopy(V.Ids, 0, Ids, Ids.Length * 2 - V.Ids.Length * 2, V.Ids.Length * 2);
        Buffer.BlockCopy(V.Vals, 0, Vals, Vals.Length * 4 - V.Vals.Length * 4, V.Ids.Length * 4);
      }
      /// <summary>
      /// Appends ids only. Array.Resize leaves the new value slots at 0, so they read 0.0 until a
      /// read fills them.
      /// </summary>
      public void Concat(ushort[] nIds)
      {
        Array.Resize(ref Ids, Ids.Length + nIds.Length);
        Array.Resize(ref Vals, Vals.Length + nIds.Length);
        Buffer.BlockCopy(nIds, 0, Ids, Ids.Length * 2 - nIds.Length * 2, nIds.Length * 2);
      }
      /// <summary>
      /// Returns -1 when the id is missing, so callers that index Vals with the result rely on the
      /// id having been added.
      /// </summary>
      public int IndexOf(ushort Id) { return Array.IndexOf(Ids, Id); }
      public byte[] ToFlash()
      {
        // Two spare bytes, the ids, then the values ending the payload, which DecodeFlash reads
        // back; the length is rounded up to a multiple of 4. For example, 3 ids give 20 bytes.
        int Len = (Ids.Length * 6 + 2 + 3) & ~3;
        byte[] Flash = new byte[Len];
        Buffer.BlockCopy(Ids, 0, Flash, 2, Ids.Length * 2);
        Buffer.BlockCopy(Vals, 0, Flash, Len - Vals.Length * 4, Vals.Length * 4);
        return Flash;
      }
    }

    /// <summary>
    /// Shared list of every id the window reads, appended in this order by the table builders in
    /// InitData_Load: configuration ids, configuration variables, Flash Variables ids, the flash
    /// variables list, then 951 and 950.
    /// </summary>
    private VarList FlashVars = new VarList();
    /// <summary>
    /// tblFlashConfigIndex is where the configuration variables start in FlashVars, so
    /// configuration row ix past ConfTblDesc maps to FlashVars.Ids[ix + tblFlashConfigIndex -
    /// ConfTblDesc.Length].
    /// </summary>
    private DataTable tblConfig; private int tblFlashConfigIndex;
    /// <summary>
    /// tblFlashVarsIndex plays the same role for the Flash Variables rows past VarsTblDesc.
    /// </summary>
    private DataTable tblFlashVars; private int tblFlashVarsIndex;
    private DataTable tblProgram;
    private DataTable tblErrors;
    private DataTable tblHall2d;

    /// <summary>
    /// Without the flag, the form decodes word 905 by its bit pattern.
    /// </summary>
    public FormInitData()
    {
      Xcd2Family = false;
      InitializeComponent();
    }
    /// <summary>
    /// The flag chooses how VarList2ConfigTable and VarList2FlashVarTable read word 905.
    /// </summary>
    public FormInitData(bool xcd2_family)
    {
      Xcd2Family = xcd2_family;
      InitializeComponent();
    }

    /// <summary>
    /// The builders must run in this order, because the first three append ids to FlashVars and
    /// record offsets that later lookups add to row numbers. UpdateGuiFromXcd only starts the read,
    /// so the grids show their defaults until OnReadComplete fills them.
    /// </summary>
    private void InitData_Load(object sender, EventArgs e)
    {
      Cursor = Cursors.WaitCursor;
      ConfigTableBuild();
      FlashVarTableBuild();
      ProgramTableBuild();
      EncCompTableBuild();
      Hall2dTableBuild();
      UpdateGuiFromXcd();
      Cursor = Cursors.Default;
      tabControl1.SelectedIndex = 0;
      this.Show();
    }

    /// <summary>
    /// Carries one background read from the controller, made off the UI thread: both flash sections
    /// in full, and axis 0's RAM values for the given Ids.
    /// </summary>
    private class ReadGuiDataFromXcd
    {
      public byte[] flashData;
      public byte[] flashXmsData;
      public ushort[] Ids;
      public float[] Vals;

      /// <summary>
      /// Ids and Vals must be set before the thread starts. ReadFlash returns an empty array when a
      /// read fails, and DecodeFlash then finds no records in it.
      /// </summary>
      public void DoWork()
      {
        this.flashData = ReadFlash(Xcd2Controller.FlashSection.fsVars);
        this.flashXmsData = ReadFlash(Xcd2Controller.FlashSection.fsXms);
        Form1.Xcd2Controller.SetCommAxis(0);
        Form1.Xcd2Controller.ReadVars(Ids, ref Vals);
        if(ReadComplete != null)
          ReadComplete(this, null);
      }

      /// <summary>
      /// Raised on the worker thread, with the reader as sender and null event args.
      /// </summary>
      public event EventHandler ReadComplete;
    }

    private void OnReadComplete(object sender, EventArgs e)
    {
      // ReadComplete is raised on the worker thread, so UI changes, the grids' tables among them,
      // go through Invoke. DoEvents lets the status label repaint before decoding.
      this.Invoke(new Action(() => { lStatus.Text = "Rendering..."; lStatus.Visible = true; Application.DoEvents(); }));
      // The sender is the reader, and the worker no longer touches its arrays once this event
      // runs.
      ReadGuiDataFromXcd x = (ReadGuiDataFromXcd)sender;
      this.Invoke(new Action(() =>
        {
        DecodeFlash(x.flashData, Xcd2Controller.FlashSection.fsVars, true);
        DecodeFlash(x.flashXmsData, Xcd2Controller.FlashSection.fsXms, false);
        // Replacing the values before ReadRam(true) lets ReadRam skip its own axis 0 read and use
        // what the worker read.
        FlashVars.Vals = (float[])x.Vals.Clone();
        ReadRam(true);
        lStatus.Visible = false;
        dgvConfig.Invalidate();
        dgvFlashVars.Invalidate();
        SetGuiState(true);
        }));
    }

    /// <summary>
    /// Clones the id and value arrays so the worker never shares FlashVars' arrays, which Concat
    /// and the UI thread may replace. The controls stay disabled until OnReadComplete turns them
    /// back on.
    /// </summary>
    private void UpdateGuiFromXcd()
    {
      lStatus.Text = "Reading...";
      lStatus.Visible = true;
      SetGuiState(false);
      ReadGuiDataFromXcd P = new ReadGuiDataFromXcd();
      P.ReadComplete += new EventHandler(OnReadComplete);
      P.Ids = (ushort[])FlashVars.Ids.Clone();
      P.Vals = (float[])FlashVars.Vals.Clone();
      new Thread(P.DoWork).Start();
    }

    /// <summary>
    /// Turns off every button that talks to the controller and makes the grids read-only. Hiding
    /// the close box keeps the form open while a read runs.
    /// </summary>
    private void SetGuiState(bool enable)
    {
      ControlBox = enable;
      buttonDownload.Enabled = enable;
      bRamToFile.Enabled = enable;
      buttonUpload.Enabled = enable;
      buttonSave.Enabled = enable;
      buttonRead.Enabled = enable;
      bUpdate.Enabled = enable;
      dgvConfig.ReadOnly = !enable;
      dgvFlashVars.ReadOnly = !enable;
      dgvProgram.ReadOnly = !enable;
      dgvErrors.ReadOnly = !enable;
      tableLayoutPanel1.Enabled = enable;
    }

    /// <summary>
    /// Detaches the encoder table handler added in EncCompTableBuild, then gives focus back to the
    /// owner window.
    /// </summary>
    private void FormInitData_FormClosed(object sender, FormClosedEventArgs e)
    {
      tblErrors.RowChanged -= new DataRowChangeEventHandler(tblErrors_RowChanged);
      Owner.Focus();
    }

    /// <summary>
    /// Refreshes the RAM columns: column 2 of the configuration, program and Flash Variables tables
    /// for axis 0, and column 2*(axis+1) of Flash Variables for each further axis. With dataReady
    /// false, it first reads axis 0's values from the controller into FlashVars.Vals.
    /// </summary>
    private void ReadRam(bool dataReady = false)
    {
      // Skipped whenever a cell editor is open in either grid, so a refresh does not write under a
      // value being typed.
      if(dgvFlashVars.EditingControl == null && dgvConfig.EditingControl == null)
      {
        if(!dataReady)
        {
          Form1.Xcd2Controller.SetCommAxis(0);
          Form1.Xcd2Controller.ReadVars(FlashVars.Ids, ref FlashVars.Vals);
        }
        VarList2ConfigTable(2, FlashVars);
        VarList2FlashVarTable(2, FlashVars);
        VarList2ProgramTable(2, FlashVars);
        // The other axes are read into a list of their own, so FlashVars keeps axis 0's words,
        // which a save from RAM writes.
        VarList Axis = new VarList(FlashVars.Ids);
        // Each pass selects its axis before reading, so after the loop the selected axis is the
        // last one, not 0. With two axes, axis 1 fills column 4.
        for(int ix = 1; ix < Form1.Xcd2Controller.GetAxisNum(); ix++)
        {
          Form1.Xcd2Controller.SetCommAxis(ix);
          Form1.Xcd2Controller.ReadVars(Axis.Ids, ref Axis.Vals);
          VarList2FlashVarTable(2 * (ix + 1), Axis);
        }
      }
    }

    /// <summary>
    /// Reads a flash section block by block and returns its records up to, but not including, the
    /// first header whose length is 0 or 0xFFFF. ToRead counts the bytes still needed to hold the
    /// next 8-byte header. Example: a 64-byte first block gives ToRead -56. The header at byte 0
    /// says 20, so ToRead becomes -36 and the next header is at byte 20. If that length is 0xFFFF,
    /// RemoveRange drops bytes 20 to 63 and 20 bytes are returned. Any failure returns an empty
    /// array.
    /// </summary>
    public static byte[] ReadFlash(Xcd2Controller.FlashSection section = Xcd2Controller.FlashSection.fsVars)
    {
      List<byte> Flash = new List<byte>(); ushort Ind = 0; int ToRead = 8;
      try
      {
        while(ToRead > 0)
        {
          byte[] Bytes = Form1.Xcd2Controller.FlashRead(section, Ind++);
          Flash.AddRange(Bytes);
          ToRead -= Bytes.Length;
          // Walks the headers already inside the block just read. Bytes.Length + ToRead - 8 is the
          // next header's start within Bytes, and its length sits at byte 6 of the header.
          while(ToRead <= 0)
          {
            ushort Len = BitConverter.ToUInt16(Bytes, Bytes.Length + ToRead - 8 + 6);
            // A length of 0 would never move on, so it ends the chain as well.
            if(Len == 0xFFFF || Len == 0)
              break;
            // Record lengths are rounded up to a multiple of 4, as in DecodeFlash: 21 becomes 24.
            Len = (ushort)((Len + 3) & (~3));
            ToRead += Len;
          }
        }
        // Cuts from the start of the ending header to the end of the data read.
        Flash.RemoveRange(Flash.Count + ToRead - 8, -ToRead + 8);
      }
      catch
      {
        Flash.Clear();
      }
      return Flash.ToArray();
    }
    /// <summary>
    /// Writes the program's size (2 bytes at offset 16) and its checksum word (4 bytes at offset 0)
    /// into the 951 and 950 slots as bit patterns. This matches what DecodeFlash takes from an Xms
    /// record, and an empty program gives 0 for both.
    /// </summary>
    private void Xms2VarList(byte[] Xms)
    {
      uint Len = (Xms.Length == 0) ? 0u : BitConverter.ToUInt16(Xms, 16);
      uint CRC = (Xms.Length == 0) ? 0 : BitConverter.ToUInt32(Xms, 0);
      Buffer.BlockCopy(BitConverter.GetBytes(Len), 0, FlashVars.Vals, 4 * FlashVars.IndexOf(951), 4);
      Buffer.BlockCopy(BitConverter.GetBytes(CRC), 0, FlashVars.Vals, 4 * FlashVars.IndexOf(950), 4);
    }

    /// <summary>
    /// Walks the records in Flash. Each starts with a 4-byte checksum, then a 2-byte type at offset
    /// 4, then a 2-byte length at offset 6 that counts the header. Known types fill the Flash
    /// columns and the kept payloads, and other types are stepped over by their length.
    /// </summary>
    private bool DecodeFlash(byte[] Flash, Xcd2Controller.FlashSection section, bool UpdateIfError)
    {
      // The Vars section is decoded first, and the XCD family keeps its program record there, so
      // Xms is emptied only then and a record found in either section stays.
      if(section == Xcd2Controller.FlashSection.fsVars)
      {
        Xms = new byte[0];
        Parameters = new byte[0];
        RetainedSections = new byte[0];
      }
      // Axis counts valid Variables records: the first is axis 0 and lands in Flash column 1, the
      // second lands in column 3, and so on.
      int Ind = 0, Axis = 1;
      while(Ind < Flash.Length)
      {
        ushort ySize = BitConverter.ToUInt16(Flash, Ind + 6);
        ySize = (ushort)((ySize + 3) & (~3));
        // A zero length would not move Ind forward, so decoding stops here; tables filled by
        // earlier records keep their values.
        if(ySize == 0)
          return false;
        switch(BitConverter.ToUInt16(Flash, Ind + 4))
        {
        case 43521: // Variables
          // A record is used only when its stored word equals Compiler.Adler32 over the rest of
          // the record; a mismatched record is skipped.
          if(BitConverter.ToUInt32(Flash, Ind + 0) == Compiler.Adler32(Flash, Ind + 4, ySize - 4))
          {
            Parameters = new byte[ySize - 8];
            Buffer.BlockCopy(Flash, Ind + 8, Parameters, 0, ySize - 8);
            // The payload matches VarList.ToFlash: 2 bytes before the ids, then 2-byte ids, then
            // 4-byte values aligned to the end of the record. Example: a 28-byte record gives (28
            // - 10) / 6 = 3 variables.
            int Count = (ySize - 10) / 6;
            VarList V = new VarList(Count);
            Buffer.BlockCopy(Flash, Ind + 10, V.Ids, 0, Count * 2);
            Buffer.BlockCopy(Flash, Ind + ySize - Count * 4, V.Vals, 0, Count * 4);
            // Only the first Variables record feeds the Configuration tab.
            if(Axis == 1)
              VarList2ConfigTable(1, V);
            VarList2FlashVarTable(2 * Axis - 1, V);
            Axis++;
          }
          break;
        case 43601: // Xms
          VarList V3 = new VarList(2);
          V3.Ids[0] = 951;
          V3.Ids[1] = 950;
          // These offsets count from Ind: the program starts at Ind + 8 and holds its size at its
          // byte 16. The size is 2 bytes written into a zeroed float slot, so the slot's upper
          // bytes stay 0.
          Buffer.BlockCopy(Flash, Ind + 24, V3.Vals, 0, 2);
          Buffer.BlockCopy(Flash, Ind + 8, V3.Vals, 4, 4);
          // Xms keeps the program itself, so a save that keeps the flash's program writes it back
          // unchanged. GetFlashOptions tests its length.
          Xms = new byte[BitConverter.ToUInt16(Flash, Ind + 6) - 8];
          Buffer.BlockCopy(Flash, Ind + 8, Xms, 0, Xms.Length);
          VarList2ProgramTable(1, V3);
          break;
        case 41811: // Enc Compensation
          if(BitConverter.ToUInt32(Flash, Ind + 0) == Compiler.Adler32(Flash, Ind + 4, ySize - 4))
          {
            // The encoder grid is cleared and refilled with the record's points.
            EncCompTableDecode(Flash, Ind + 8, ySize - 8);
            // The record is kept as it is, for a save that keeps the flash's encoder table.
            RetainedSections = new byte[ySize];
            Buffer.BlockCopy(Flash, Ind, RetainedSections, 0, ySize);
          }
          break;
        case 44309: // Hall2d Compensation
          // Besides the checksum, the payload must start with the 0xFF marker word that
          // Hall2dTableEncode writes.
          if(BitConverter.ToUInt16(Flash, Ind + 8) == 0xFF && BitConverter.ToUInt32(Flash, Ind + 0) == Compiler.Adler32(Flash, Ind + 4, ySize - 4))
          {
            Hall2dTableDecode(Flash, Ind + 8, ySize - 8);
          }
          break;
        case 0:
          break;
        }
        Ind += ySize;
      }
      return true;
    }

    /// <summary>
    /// Builds the Vars section image with its records in a fixed order: encoder, then parameters,
    /// then program. It throws before building anything when the encoder X values are not strictly
    /// ascending. With EncoderRestore set and Encoder clear, no encoder record is written.
    /// </summary>
    private byte[] EncodeFlash(DownloadFlashBox.saveOptions Opt)
    {
      if(!EncCompTableValidate())
      {
        throw new Exception("Encoder compensation values should follow in strictly ascending points");
      }
      List<byte> Flash = new List<byte>();
      // With neither encoder option, the record kept from the last decode is copied as it is. It
      // is empty when flash had no valid encoder record.
      if( (Opt & (DownloadFlashBox.saveOptions.Encoder | DownloadFlashBox.saveOptions.EncoderRestore)) == 0 )
      {
        Flash.AddRange(RetainedSections);
      }
      if( (Opt & DownloadFlashBox.saveOptions.Encoder) != 0 )
      {
        Flash.AddRange(FlashData.EncodeRecord(EncCompTableEncode(), 41811));
      }
      if( (Opt & (DownloadFlashBox.saveOptions.ParametersFlash | DownloadFlashBox.saveOptions.ParametersRam)) != 0 )
      {
        // Saving from RAM first copies each RAM value into the Flash column of both tables, then
        // packs the Flash columns, so the tables show what is about to be written.
        if( (Opt & DownloadFlashBox.saveOptions.ParametersRam) != 0 )
        {
          ReadRam();
          for(int ix = 0; ix < tblFlashVars.Rows.Count; ix++)
            tblFlashVars.Rows[ix][1] = tblFlashVars.Rows[ix][2];
          for(int ix = 0; ix < tblConfig.Rows.Count; ix++)
            tblConfig.Rows[ix][1] = tblConfig.Rows[ix][2];
          ConfigTable2VarList(1);
          // Rows from VarsTblDesc are not copied back: their words keep the RAM values that
          // ReadRam put in FlashVars.
          FlashVarTable2VarList(1);
          // Parameters is replaced by the packed FlashVars, so a later save that keeps the flash
          // parameters writes this image.
          Parameters = FlashVars.ToFlash();
        }
        Flash.AddRange(FlashData.EncodeRecord(Parameters, 43521));
      }
      if( (Opt & (DownloadFlashBox.saveOptions.ProgramFlash | DownloadFlashBox.saveOptions.ProgramRam)) != 0 )
      {
        // If the program cannot be read from RAM, the program kept from flash is written instead.
        if( (Opt & DownloadFlashBox.saveOptions.ProgramRam) != 0 )
        {
          byte[] RamXms;
          if(Form1.Xcd2Controller.XmsProgramRead(out RamXms))
          {
            Xms = RamXms;
            Xms2VarList(Xms);
            VarList2ProgramTable(1, FlashVars);
          }
        }
        Flash.AddRange(FlashData.EncodeRecord(Xms, 43601));
      }
      return Flash.ToArray();
    }

    /// <summary>
    /// Reads the program size and checksum words from RAM, reinterpreting their float bits as ints,
    /// and passes flags for the empty sources to the dialog. It returns 0 when the dialog is not
    /// confirmed, which the caller treats as cancel.
    /// </summary>
    private DownloadFlashBox.saveOptions GetFlashOptions(string Logo)
    {
      float[] Vals = Form1.Xcd2Controller.ReadVars(new ushort[] { 951, 950 });
      // A null read counts as no program in RAM.
      int XmsLen = Vals == null ? 0 : BitConverter.ToInt32(BitConverter.GetBytes(Vals[0]), 0);
      int XmsCrc = Vals == null ? 0 : BitConverter.ToInt32(BitConverter.GetBytes(Vals[1]), 0);
      DownloadFlashBox.flashOptions O = 0;
      if(tblErrors.Rows.Count == 0) O |= DownloadFlashBox.flashOptions.EncoderEmpty;
      if(Parameters.Length == 0) O |= DownloadFlashBox.flashOptions.NoParametersInFlash;
      if(XmsLen == 0) O |= DownloadFlashBox.flashOptions.NoProgramInRam;
      if(Xms.Length == 0) O |= DownloadFlashBox.flashOptions.NoProgramInFlash;

      DownloadFlashBox F = new DownloadFlashBox(Logo, O);
      if(F.ShowDialog(this) == DialogResult.OK)
      {
        return F.GetSelections();
      }
      else
      {
        return 0;
      }
    }

    /// <summary>
    /// Saves to flash in one of two ways, chosen by Form1.IsXcd2Family(). The XCD2 family gets
    /// option bits and does the save itself, and flash is then read back to refresh the Flash
    /// columns. Other controllers get an image built here.
    /// </summary>
    private void buttonDownload_Click(object sender, EventArgs e)
    {
      DownloadFlashBox.saveOptions Opt = GetFlashOptions("You are about to save data in the controller non-volatile flash memory.\r\nSelect desired options and click OK, or click CANCEL to abort operation");
      if(Opt != 0)
      {
        try
        {
          lStatus.Visible = true;
          Application.DoEvents();
          if(Form1.IsXcd2Family())
          {
            // Each RAM choice and each restore choice maps to its own bit of the request byte; for
            // example, ParametersRam with Encoder gives 0x05.
            byte opt = 0;
            if((Opt & DownloadFlashBox.saveOptions.ParametersRam) != 0) opt |= 0x01;
            if((Opt & DownloadFlashBox.saveOptions.ParametersRestore) != 0) opt |= 0x10;
            if((Opt & DownloadFlashBox.saveOptions.ProgramRam) != 0) opt |= 0x02;
            if((Opt & DownloadFlashBox.saveOptions.ProgramRestore) != 0) opt |= 0x20;
            if((Opt & DownloadFlashBox.saveOptions.Encoder) != 0) opt |= 0x04;
            if((Opt & DownloadFlashBox.saveOptions.EncoderRestore) != 0) opt |= 0x40;
            if(Form1.Xcd2Controller.SaveParams(opt))
            {
              DecodeFlash(ReadFlash(Xcd2Controller.FlashSection.fsVars), Xcd2Controller.FlashSection.fsVars, true);
              // Only block 0 of the Xms section is read here, not the whole chain that ReadFlash
              // follows.
              DecodeFlash(Form1.Xcd2Controller.FlashRead(Xcd2Controller.FlashSection.fsXms, 0), Xcd2Controller.FlashSection.fsXms, false);
            }
            else
            {
              MessageBox.Show("Request rejected.\r\nPlease check Addresses match.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
          }
          else
          {
            // Other controllers get the image built here first; then the whole section is erased
            // and rewritten.
            byte[] Flash = EncodeFlash(Opt);
            if(!Form1.Xcd2Controller.FlashErase(Xcd2Controller.FlashSection.fsVars))
              throw new Exception("Cannot erase flash");
            Form1.Xcd2Controller.FlashWrite(Xcd2Controller.FlashSection.fsVars, Flash);
            // As for the XCD2 family, the window then holds what flash holds, the kept records too.
            DecodeFlash(Flash, Xcd2Controller.FlashSection.fsVars, true);
          }
        }
        catch(Exception ex)
        {
          MessageBox.Show(ex.Message, "Operation failed");
        }
        lStatus.Visible = false;
      }
    }

    /// <summary>
    /// Asks the controller to reload its power-up state from flash, then decodes flash again and
    /// reads RAM again, so both column sets match the controller.
    /// </summary>
    private void buttonUpload_Click(object sender, EventArgs e)
    {
      if(MessageBox.Show("You are about to restore controller power-up state. Any changes in settings, variable values, XMS program, etc. made since power-up will be lost.",
        "Restore from flash", MessageBoxButtons.OKCancel) == DialogResult.OK)
      {
        try
        {
          if(!Form1.Xcd2Controller.RestoreFromFlash())
            throw new Exception("Cannot restore from flash");
          this.Cursor = Cursors.WaitCursor;
          lStatus.Visible = true;
          DecodeFlash(ReadFlash(Xcd2Controller.FlashSection.fsVars), Xcd2Controller.FlashSection.fsVars, true);
          DecodeFlash(Form1.Xcd2Controller.FlashRead(Xcd2Controller.FlashSection.fsXms, 0), Xcd2Controller.FlashSection.fsXms, false);
          ReadRam(false);
        }
        catch(Exception x)
        {
          MessageBox.Show(x.Message, "Operation failed");
        }
      }
      // Reset on every path, the cancelled one included.
      this.Cursor = Cursors.Default;
      lStatus.Visible = false;
    }

    /// <summary>
    /// Writes the chosen flash sections as one S19 text file. Each section is read in full by
    /// ReadFlash and given its fixed start address. FilterIndex 2 makes the dialog offer S19 first.
    /// </summary>
    private void buttonSave_Click(object sender, EventArgs e)
    {
      saveFileDialogFlash.FilterIndex = 2;
      if(saveFileDialogFlash.ShowDialog() == DialogResult.OK)
      {
        FormFlashToFile F = new FormFlashToFile();
        if(F.ShowDialog(this) == DialogResult.Yes)
        {
          try
          {
            Cursor = Cursors.WaitCursor;
            lStatus.Visible = true;
            List<FlashData.S19Segment> Segments = new List<FlashData.S19Segment>();
            if(F.cbUserVar.Checked)
            {
              FlashData.S19Segment Segment = new FlashData.S19Segment();
              Segment.Binary = ReadFlash(Xcd2Controller.FlashSection.fsVars);
              Segment.StartAddress = 0x08010000;
              Segments.Add(Segment);
            }
            if(F.cbXms.Checked)
            {
              FlashData.S19Segment Segment = new FlashData.S19Segment();
              Segment.Binary = ReadFlash(Xcd2Controller.FlashSection.fsXms);
              Segment.StartAddress = 0x080E0000;
              Segments.Add(Segment);
            }
            // File write errors show their own message and do not reach the outer catch.
            try
            {
              File.WriteAllText(saveFileDialogFlash.FileName, FlashData.EncodeS19(Segments, 3));
            }
            catch(Exception x)
            {
              MessageBox.Show(x.Message, "File error");
            }
          }
          catch
          {
            MessageBox.Show("Operation failed");
          }
        }
      }
      this.Cursor = Cursors.Default;
      lStatus.Visible = false;
    }

    /// <summary>
    /// Writes an S19 file into the Vars section. The image is decoded into the Flash columns before
    /// the erase, so an exception while reading or decoding the file leaves flash as it was.
    /// </summary>
    private void buttonRead_Click(object sender, EventArgs e)
    {
      if(openFileDialogFlash.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        if(MessageBox.Show("You are about to rewrite data in the controller non-volatile flash memory. The data defines controller configuration after power-up. Previous flash data will be lost",
          "Rewrite flash data from a file", MessageBoxButtons.OKCancel) == DialogResult.OK)
        {
          try
          {
            lStatus.Visible = true;
            uint Version, CRC;
            byte[] Flash = FlashData.DecodeS19(File.ReadAllLines(openFileDialogFlash.FileName), out Version, out CRC);
            DecodeFlash(Flash, Xcd2Controller.FlashSection.fsVars, false);
            if(!Form1.Xcd2Controller.FlashErase(Xcd2Controller.FlashSection.fsVars))
              throw new Exception("Cannot erase flash");
            Form1.Xcd2Controller.FlashWrite(Xcd2Controller.FlashSection.fsVars, Flash);
          }
          catch(Exception x)
          {
            MessageBox.Show(x.Message, "File error");
          }
        }
      }
      lStatus.Visible = false;
    }

    /// <summary>
    /// Each tick refreshes the RAM columns; the designer sets a 10-second interval.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      ReadRam();
    }

    /// <summary>
    /// Handling DataError, even with an empty body, keeps the grid from showing its default error
    /// dialog.
    /// </summary>
    private void dgv_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
    }

    /// <summary>
    /// Builds the Configuration table: one row per ConfTblDesc entry with its default in both value
    /// columns, then one numeric row per configuration variable from Compiler.GetVarList. Its ids
    /// are the first ones added to FlashVars.
    /// </summary>
    private void ConfigTableBuild()
    {
      tblConfig = new DataTable();
      tblConfig.Columns.Add("Name", typeof(string));
      tblConfig.Columns.Add("Flash value", typeof(object));
      tblConfig.Columns.Add("RAM value", typeof(object));

      foreach(ConfTblRowDesc I in ConfTblDesc)
        tblConfig.Rows.Add(I.Head, I.Default, I.Default);

      dgvConfig.DataSource = tblConfig;

      // Name column style
      dgvConfig.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvConfig.Columns[0].DefaultCellStyle.BackColor = dgvConfig.ColumnHeadersDefaultCellStyle.BackColor;
      dgvConfig.Columns[0].ReadOnly = true;
      dgvConfig.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Flash column style
      dgvConfig.Columns[1].ReadOnly = true;
      dgvConfig.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvConfig.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Ram column style
      dgvConfig.Columns[2].ReadOnly = true;
      dgvConfig.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
      dgvConfig.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

      // Each described row gets its own cell type in the Flash and RAM columns, and the clone
      // keeps the two cells independent. Numeric rows use int-typed text cells.
      for(int ix = 0; ix < ConfTblDesc.Length; ix++)
      {
        DataGridViewCell Cell, CellClone;
        if(ConfTblDesc[ix].GetType() == typeof(ConfTblRowCheckDesc))
        {
          Cell = new DataGridViewCheckBoxCell();
        }
        else if(ConfTblDesc[ix].GetType() == typeof(ConfTblRowListDesc))
        {
          Cell = new DataGridViewComboBoxCell();
          ((DataGridViewComboBoxCell)Cell).Items.AddRange(((ConfTblRowListDesc)ConfTblDesc[ix]).List);
        }
        else
        {
          Cell = new DataGridViewTextBoxCell();
          Cell.ValueType = typeof(int);
        }
        CellClone = (DataGridViewCell)Cell.Clone();
        dgvConfig[1, ix] = Cell;
        dgvConfig[2, ix] = CellClone;
      }

      // List of configuration flash variables
      List<ushort> Ids = new List<ushort>();
      // Each distinct word is added once, and the 0xFFFF rows need the following word too. For
      // ConfTblDesc this gives 900, 905 and 990 to 993.
      for(int ix = 0; ix < ConfTblDesc.Length; ix++)
      {
        if(!Ids.Contains(ConfTblDesc[ix].idVar))
          Ids.Add(ConfTblDesc[ix].idVar);
        if(ConfTblDesc[ix].nBit == 0xFFFF)
        {
          if(!Ids.Contains((ushort)(ConfTblDesc[ix].idVar + 1)))
            Ids.Add((ushort)(ConfTblDesc[ix].idVar + 1));
        }
      }

      FlashVars.Concat(Ids.ToArray());

      string[] FlashVarNames; ushort[] FlashVarIds;
      Compiler.GetVarList(out FlashVarNames, out FlashVarIds, 0x1000, 0x40, 0x400);
      // FlashVars was empty before, so this is 6, and configuration row 13 (the first from
      // GetVarList) maps to FlashVars.Ids[6].
      tblFlashConfigIndex = FlashVars.Ids.Length;
      FlashVars.Concat(FlashVarIds);
      foreach(string S in FlashVarNames)
        tblConfig.Rows.Add(S);
      dgvConfig.DataSource = tblConfig;
    }

    /// <summary>
    /// Packs column Column of the described configuration rows back into FlashVars.Vals as raw bit
    /// patterns. List and check rows store the index of the shown value in Values, and numeric rows
    /// convert the cell. A row that cannot be converted is selected and reported as a format error,
    /// and the exception passes on to the caller.
    /// </summary>
    private void ConfigTable2VarList(int Column)
    {
      for(int ix = 0; ix < ConfTblDesc.Length; ix++)
      {
        try
        {
          int FlashIndex = FlashVars.IndexOf(ConfTblDesc[ix].idVar);
          uint FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(FlashVars.Vals[FlashIndex]), 0);
          uint TableVal = ConfTblDesc[ix].Values != null ?
            (uint)Array.IndexOf(ConfTblDesc[ix].Values, tblConfig.Rows[ix][Column]) :
            Convert.ToUInt32(tblConfig.Rows[ix][Column]);
          // The mask starts at bit oBit and widens by one bit per loop pass until it covers nBit
          // bits.
          uint Mask = (uint)1 << ConfTblDesc[ix].oBit;
          if(ConfTblDesc[ix].nBit == 32)
          {
            // A 32-bit row replaces the whole word's pattern with the number.
            FlashVal = TableVal;
          }
          else if(ConfTblDesc[ix].nBit >= 0)
          {
            for(int ctr = 1; ctr < ConfTblDesc[ix].nBit; ctr++)
              Mask |= (Mask << 1);
            // Example: Do not stop on error (bit 14) checked gives TableVal 1, which sets bit 14
            // of word 900 and keeps every other bit.
            FlashVal = (FlashVal & ~Mask) | ((TableVal << ConfTblDesc[ix].oBit) & Mask);
          }
          else
          {
            int FlashIndex1 = FlashVars.IndexOf((ushort)(ConfTblDesc[ix].idVar + 1));
            uint FlashVal1 = BitConverter.ToUInt32(BitConverter.GetBytes(FlashVars.Vals[FlashIndex1]), 0);
            FlashVal = TableVal == 0 ? FlashVal | Mask : FlashVal & ~Mask;
            FlashVal1 = TableVal == 1 ? FlashVal1 | Mask : FlashVal1 & ~Mask;
            FlashVars.Vals[FlashIndex1] = BitConverter.ToSingle(BitConverter.GetBytes(FlashVal1), 0);
          }
          FlashVars.Vals[FlashIndex] = BitConverter.ToSingle(BitConverter.GetBytes(FlashVal), 0);
        }
        catch(Exception ex)
        {
          tabControl1.SelectTab(tabPageConf);
          dgvConfig.ClearSelection();
          dgvConfig.CurrentCell = dgvConfig[1, ix];
          dgvConfig.CurrentCell.Selected = true;
          MessageBox.Show("Format Error");
          throw ex;
        }
      }
    }

    /// <summary>
    /// Fills column Column of the Configuration table from VL. Each described row extracts its bits
    /// and shows them through Values. Each GetVarList row looks up its id and shows NaN when VL
    /// lacks it.
    /// </summary>
    private void VarList2ConfigTable(int Column, VarList VL)
    {
      for(int ix = 0; ix < ConfTblDesc.Length; ix++)
      {
        int Index = VL.IndexOf(ConfTblDesc[ix].idVar);
        uint Val = 0;
        if(Index >= 0)
        {
          uint FlashVal;
          // 32-bit rows, and word 905 on the XCD2 family, take the float's numeric value; for
          // example, an address stored as 164.0 shows as 0xA4.
          if( (Xcd2Family && ConfTblDesc[ix].idVar == 905) || ConfTblDesc[ix].nBit == 32 )
          {
            FlashVal = (uint)VL.Vals[Index];
            Val = FlashVal;
          }
          else
          {
            FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(VL.Vals[Index]), 0);
          }
          if(ConfTblDesc[ix].nBit == 32)
          {
            Val = FlashVal;
          }
          else
          {
            // For IO_3 (bit 3, 1 bit), word 905 holding 0x0C gives Val = (0x0C >> 3) & 1 = 1,
            // which shows as Output.
            uint BitMask = 1;
            for(int ctr = 1; ctr < ConfTblDesc[ix].nBit; ctr++)
              BitMask |= (BitMask << 1);
            Val = (FlashVal >> ConfTblDesc[ix].oBit) & BitMask;
          }
          // Two-word rows: a set bit in the first word gives index 0; otherwise a set bit in the
          // second word gives 1; otherwise the index is 2.
          if(ConfTblDesc[ix].nBit == 0xFFFF)
          {
            Index = Array.IndexOf(VL.Ids, (ushort)(ConfTblDesc[ix].idVar + 1));
            if(Index >= 0)
            {
              FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(VL.Vals[Index]), 0);
              Val = (uint)((Val & 1) == 1 ? 0 : ((FlashVal >> ConfTblDesc[ix].oBit) & 1) == 1 ? 1 : 2);
            }
          }
        }
        // A missing id leaves Val at 0, so the first listed value is shown.
        tblConfig.Rows[ix][Column] = ConfTblDesc[ix].Values != null ?
          ConfTblDesc[ix].Values[Val] :
          Val;
      }
      // Rows past ConfTblDesc show their float values as they are; NaN marks an id that VL does
      // not contain.
      for(int ix = ConfTblDesc.Length; ix < tblConfig.Rows.Count; ix++)
      {
        int Index = VL.IndexOf(FlashVars.Ids[ix + tblFlashConfigIndex - ConfTblDesc.Length]);
        tblConfig.Rows[ix][Column] = Index == -1 ? (object)float.NaN : (object)VL.Vals[Index];
      }
    }

    /// <summary>
    /// Does the same bit extraction as VarList2ConfigTable for the described rows, but from
    /// separate id and value arrays. A null Vals shows each row's first value, or 0.
    /// </summary>
    private void UpdateConfigTable(int Column, ushort[] Ids, float[] Vals)
    {
      for(int ix = 0; ix < ConfTblDesc.Length; ix++)
      {
        int Index = Vals == null ? -1 : Array.IndexOf(Ids, ConfTblDesc[ix].idVar);
        uint Val = 0;
        if(Index >= 0)
        {
          uint FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(Vals[Index]), 0);
          if(ConfTblDesc[ix].nBit == 32)
          {
            Val = FlashVal;
          }
          else
          {
            uint BitMask = 1;
            for(int ctr = 1; ctr < ConfTblDesc[ix].nBit; ctr++)
              BitMask |= (BitMask << 1);
            Val = (FlashVal >> ConfTblDesc[ix].oBit) & BitMask;
          }
          if(ConfTblDesc[ix].nBit == 0xFFFF)
          {
            Index = Array.IndexOf(Ids, (ushort)(ConfTblDesc[ix].idVar + 1));
            if(Index >= 0)
            {
              FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(Vals[Index]), 0);
              Val = (uint)((Val & 1) == 1 ? 0 : ((FlashVal >> ConfTblDesc[ix].oBit) & 1) == 1 ? 1 : 2);
            }
          }
        }
        tblConfig.Rows[ix][Column] = ConfTblDesc[ix].Values != null ?
          ConfTblDesc[ix].Values[Val] :
          Val;
      }
    }
    /// <summary>
    /// Shows the value cells of rows whose heading contains Address in hex, for example 164 as
    /// 0xA4; other cells keep the grid's default formatting.
    /// </summary>
    private void dgvConfig_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if(e.ColumnIndex > 0)
      {
        if(e.RowIndex < ConfTblDesc.Length && ConfTblDesc[e.RowIndex].Head.Contains("Address"))
        {
          e.Value = string.Format("0x{0:X2}", e.Value);
          e.FormattingApplied = true;
        }
      }
    }
    private void dgvConfig_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
    }

    /// <summary>
    /// Builds the Flash Variables table with a Flash column and a RAM column per axis: for axis n,
    /// Flash is column 2n+1 and RAM is column 2n+2. Described rows start at their default and
    /// GetVarList rows start at NaN. Only ids not already in FlashVars are appended, because word
    /// 900 is shared with the Configuration tab.
    /// </summary>
    private void FlashVarTableBuild()
    {
      tabControl1.SelectedIndex = 1;
      tblFlashVars = new DataTable();
      tblFlashVars.Columns.Add("Name", typeof(string));
      for(int ix = 0; ix < Form1.Xcd2Controller.GetAxisNum(); ix++)
      {
        tblFlashVars.Columns.Add("Flash value - " + ix.ToString(), typeof(object));
        tblFlashVars.Columns.Add("RAM value - " + ix.ToString(), typeof(object));
      }

      foreach(ConfTblRowDesc I in VarsTblDesc)
      {
        object[] Row = new object[1 + Form1.Xcd2Controller.GetAxisNum() * 2];
        Row[0] = I.Head;
        for(int ix = 1; ix < Row.Length; ix++)
          Row[ix] = I.Default;
        tblFlashVars.Rows.Add(Row);
      }

      // List of configuration flash variables
      List<ushort> Ids = new List<ushort>();
      for(int ix = 0; ix < VarsTblDesc.Length; ix++)
      {
        // This adds 902 and 903; 900 was already added by ConfigTableBuild.
        if(FlashVars.IndexOf(VarsTblDesc[ix].idVar) == -1 && !Ids.Contains(VarsTblDesc[ix].idVar))
          Ids.Add(VarsTblDesc[ix].idVar);
        if(VarsTblDesc[ix].nBit == 0xFFFF)
        {
          if(FlashVars.IndexOf((ushort)(VarsTblDesc[ix].idVar + 1)) == -1 &&
            !Ids.Contains((ushort)(VarsTblDesc[ix].idVar + 1)))
            Ids.Add((ushort)(VarsTblDesc[ix].idVar + 1));
        }
      }

      FlashVars.Concat(Ids.ToArray());

      string[] FlashVarNames; ushort[] FlashVarIds;
      Compiler.GetVarList(out FlashVarNames, out FlashVarIds, 0x1000, 64 * 17, 0);
      // GetVarList ids start here, so row Row past VarsTblDesc maps to FlashVars.Ids[Row +
      // tblFlashVarsIndex - VarsTblDesc.Length].
      tblFlashVarsIndex = FlashVars.Ids.Length;
      FlashVars.Concat(FlashVarIds);
      int Cols = 1 + Form1.Xcd2Controller.GetAxisNum() * 2;
      foreach(string S in FlashVarNames)
      {
        object[] Row = new object[Cols];
        Row[0] = S;
        for(int ix = 1; ix < Row.Length; ix++)
          Row[ix] = float.NaN;
        tblFlashVars.Rows.Add(Row);
      }
      dgvFlashVars.DataSource = tblFlashVars;

      // Name column style
      dgvFlashVars.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvFlashVars.Columns[0].DefaultCellStyle.BackColor = dgvFlashVars.ColumnHeadersDefaultCellStyle.BackColor;
      dgvFlashVars.Columns[0].ReadOnly = true;
      dgvFlashVars.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Flash/RAM columns style
      for(int ix = 0; ix < Form1.Xcd2Controller.GetAxisNum() * 2; ix++)
      {
        dgvFlashVars.Columns[1 + ix].ReadOnly = true;
        dgvFlashVars.Columns[1 + ix].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        dgvFlashVars.Columns[1 + ix].SortMode = DataGridViewColumnSortMode.NotSortable;
      }

      for(int rix = 0; rix < VarsTblDesc.Length; rix++)
      {
        DataGridViewCell Cell;
        if(VarsTblDesc[rix].GetType() == typeof(ConfTblRowCheckDesc))
        {
          Cell = new DataGridViewCheckBoxCell();
        }
        else if(VarsTblDesc[rix].GetType() == typeof(ConfTblRowListDesc))
        {
          Cell = new DataGridViewComboBoxCell();
          ((DataGridViewComboBoxCell)Cell).Items.AddRange(((ConfTblRowListDesc)VarsTblDesc[rix]).List);
          ((DataGridViewComboBoxCell)Cell).Value = ((DataGridViewComboBoxCell)Cell).Items[0];
        }
        else
        {
          Cell = new DataGridViewTextBoxCell();
          Cell.ValueType = typeof(int);
        }
        // Each axis gets two clones of the row's cell, one for each of its columns.
        for(int cix = 0; cix < Form1.Xcd2Controller.GetAxisNum(); cix++)
        {
          DataGridViewCell Cell1 = (DataGridViewCell)Cell.Clone();
          DataGridViewCell Cell2 = (DataGridViewCell)Cell.Clone();
          dgvFlashVars[cix * 2 + 1, rix] = Cell1;
          dgvFlashVars[cix * 2 + 2, rix] = Cell2;
        }
      }
    }

    /// <summary>
    /// Fills one column of Flash Variables from VL, using the same bit extraction as
    /// VarList2ConfigTable. Writes to a column beyond the table are skipped, so Variables records
    /// for more axes than the controller reports are dropped.
    /// </summary>
    private void VarList2FlashVarTable(int Column, VarList VL)
    {
      for(int Row = 0; Row < VarsTblDesc.Length; Row++)
      {
        int Index = VL.IndexOf(VarsTblDesc[Row].idVar);
        uint Val = 0;
        if(Index >= 0)
        {
          uint FlashVal;
          if(Xcd2Family && VarsTblDesc[Row].idVar == 905)
          {
            FlashVal = (uint)VL.Vals[Index];
          }
          else
          {
            FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(VL.Vals[Index]), 0);
          }
          if(VarsTblDesc[Row].nBit == 32)
          {
            Val = FlashVal;
          }
          else
          {
            uint BitMask = 1;
            for(int ctr = 1; ctr < VarsTblDesc[Row].nBit; ctr++)
              BitMask |= (BitMask << 1);
            Val = (FlashVal >> VarsTblDesc[Row].oBit) & BitMask;
          }
          if(VarsTblDesc[Row].nBit == 0xFFFF)
          {
            Index = Array.IndexOf(VL.Ids, (ushort)(VarsTblDesc[Row].idVar + 1));
            if(Index >= 0)
            {
              FlashVal = BitConverter.ToUInt32(BitConverter.GetBytes(VL.Vals[Index]), 0);
              // Example for Negative Limit Switch (bit 0): word 902 bit 0 clear and word 903 bit 0
              // set give 1, which shows as Active Low.
              Val = (uint)((Val & 1) == 1 ? 0 : ((FlashVal >> VarsTblDesc[Row].oBit) & 1) == 1 ? 1 : 2);
            }
          }
        }
        if(Column < tblFlashVars.Columns.Count)
          tblFlashVars.Rows[Row][Column] = VarsTblDesc[Row].Values != null ?
            VarsTblDesc[Row].Values[Val] :
            Val;
      }
      for(int Row = VarsTblDesc.Length; Row < tblFlashVars.Rows.Count; Row++)
      {
        int Index = VL.IndexOf(FlashVars.Ids[Row + tblFlashVarsIndex - VarsTblDesc.Length]);
        if(Column < tblFlashVars.Columns.Count)
          tblFlashVars.Rows[Row][Column] = Index == -1 ? (object)float.NaN : VL.Vals[Index];
      }
    }
    /// <summary>
    /// Copies one column of the GetVarList rows back into FlashVars.Vals; the cast needs a float in
    /// every cell, NaN included.
    /// </summary>
    private void FlashVarTable2VarList(int Column)
    {
      for(int Row = VarsTblDesc.Length; Row < tblFlashVars.Rows.Count; Row++)
      {
        FlashVars.Vals[Row + tblFlashVarsIndex - VarsTblDesc.Length] = (float)tblFlashVars.Rows[Row][Column];
      }
    }

    private void dgvFlashVars_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
    }
    private void dgvFlashVars_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
    }

    /// <summary>
    /// Two-row table for the program's size and checksum, words 951 and 950, which are appended to
    /// FlashVars last.
    /// </summary>
    private void ProgramTableBuild()
    {
      tblProgram = new DataTable();
      tblProgram.Columns.Add("Property", typeof(string));
      tblProgram.Columns.Add("Flash value", typeof(uint));
      tblProgram.Columns.Add("RAM value", typeof(uint));
      tblProgram.Rows.Add("Program size");
      tblProgram.Rows.Add("Program checksum");

      dgvProgram.DataSource = tblProgram;

      // Name column style
      dgvProgram.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvProgram.Columns[0].ReadOnly = true;
      dgvProgram.Columns[0].DefaultCellStyle.BackColor = dgvProgram.ColumnHeadersDefaultCellStyle.BackColor;
      dgvProgram.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Flash column style
      dgvProgram.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvProgram.Columns[1].ReadOnly = true;
      ((DataGridViewTextBoxColumn)dgvProgram.Columns[1]).MaxInputLength = 12;
      dgvProgram.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Table column style
      dgvProgram.Columns[2].ReadOnly = true;
      dgvProgram.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
      dgvProgram.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      ((DataGridViewTextBoxColumn)dgvProgram.Columns[2]).MaxInputLength = 6;

      // For the checksum row, dgvProgram_CellFormatting sets its own text and FormattingApplied,
      // which takes the place of this format.
      dgvProgram[1, 1].Style.Format = dgvProgram[2, 1].Style.Format = "X8";

      ushort[] Ids = new ushort[] { 951, 950 };
      FlashVars.Concat(Ids);
    }

    /// <summary>
    /// NaN marks an unread value and shows as 0; any other value is shown by its bit pattern.
    /// </summary>
    private void VarList2ProgramTable(int Column, VarList VL)
    {
      int Index = VL.IndexOf(951);
      tblProgram.Rows[0][Column] = float.IsNaN(VL.Vals[Index]) ? 0u : BitConverter.ToUInt32(BitConverter.GetBytes(VL.Vals[Index]), 0);
      Index = VL.IndexOf(950);
      tblProgram.Rows[1][Column] = float.IsNaN(VL.Vals[Index]) ? 0u : BitConverter.ToUInt32(BitConverter.GetBytes(VL.Vals[Index]), 0);
    }

    /// <summary>
    /// Only the value cells of the checksum row are shown in hex; empty cells keep their blank
    /// text.
    /// </summary>
    private void dgvProgram_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if(e.ColumnIndex > 0 && e.RowIndex > 0 && e.Value.ToString() != "")
      {
        e.Value = string.Format("0x{0:X2}", e.Value);
        e.FormattingApplied = true;
      }
    }

    /// <summary>
    /// Builds the encoder table with a row number, an X float and an error float. The handler is
    /// removed before it is added so that it is attached only once.
    /// </summary>
    private void EncCompTableBuild()
    {
      tblErrors = new DataTable();
      tblErrors.RowChanged -= new DataRowChangeEventHandler(tblErrors_RowChanged);
      tblErrors.RowChanged += new DataRowChangeEventHandler(tblErrors_RowChanged);
      tblErrors.Columns.Add("          ", typeof(ushort));
      tblErrors.Columns.Add("X (mm)", typeof(float));
      tblErrors.Columns.Add("Error (mm)", typeof(float));

      dgvErrors.DataSource = tblErrors;

      // # column style
      dgvErrors.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvErrors.Columns[0].DefaultCellStyle.BackColor = dgvErrors.ColumnHeadersDefaultCellStyle.BackColor;
      dgvErrors.Columns[0].ReadOnly = true;
      dgvErrors.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

      // X column style
      dgvErrors.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvErrors.Columns[1].DefaultCellStyle.Format = "G7";
      ((DataGridViewTextBoxColumn)dgvErrors.Columns[1]).MaxInputLength = 12;
      dgvErrors.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Error column style
      dgvErrors.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
      dgvErrors.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      dgvErrors.Columns[2].DefaultCellStyle.Format = "G7";
      ((DataGridViewTextBoxColumn)dgvErrors.Columns[2]).MaxInputLength = 6;
    }

    /// <summary>
    /// Checks that X strictly rises from row to row. At the first row that does not (for X of 1, 2,
    /// 2 that is row 2), it selects the cell, shows a message and returns false. Zero or one row
    /// passes.
    /// </summary>
    private bool EncCompTableValidate()
    {
      for(int ix = 1; ix < tblErrors.Rows.Count; ix++)
      {
        if((float)tblErrors.Rows[ix][1] <= (float)tblErrors.Rows[ix - 1][1])
        {
          tabControl1.SelectTab(tabPageEncComp);
          dgvErrors.ClearSelection();
          dgvErrors.CurrentCell = dgvErrors[1, ix];
          dgvErrors.CurrentCell.Selected = true;
          MessageBox.Show("Encoder compensation values should follow in strictly ascending points");
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Replaces the encoder table with Len / 8 points, each an X float followed by an error float.
    /// For example, 24 bytes give 3 points, and trailing bytes short of 8 are ignored. The row
    /// handler is detached while loading, so it neither renumbers rows nor fills defaults.
    /// </summary>
    private void EncCompTableDecode(byte[] Flash, int Ind, int Len)
    {
      tblErrors.RowChanged -= new DataRowChangeEventHandler(tblErrors_RowChanged);
      tblErrors.Clear();
      for(int ix = 0; ix < Len / 8; ix++)
      {
        DataRow R = tblErrors.NewRow();
        R[0] = ix;
        R[1] = BitConverter.ToSingle(Flash, Ind + 8 * ix);
        R[2] = BitConverter.ToSingle(Flash, Ind + 8 * ix + 4);
        tblErrors.Rows.Add(R);
      }
      tblErrors.RowChanged += new DataRowChangeEventHandler(tblErrors_RowChanged);
    }

    /// <summary>
    /// Packs the points in the layout that EncCompTableDecode reads; the casts need a float in
    /// every cell.
    /// </summary>
    private byte[] EncCompTableEncode()
    {
      byte[] Encoder = new byte[tblErrors.Rows.Count * 8];
      for(int ix = 0; ix < tblErrors.Rows.Count; ix++)
      {
        Buffer.BlockCopy(BitConverter.GetBytes((float)tblErrors.Rows[ix][1]), 0, Encoder, ix * 8, 4);
        Buffer.BlockCopy(BitConverter.GetBytes((float)tblErrors.Rows[ix][2]), 0, Encoder, ix * 8 + 4, 4);
      }
      return Encoder;
    }

    private void dgvErrors_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
      int ix = e.RowIndex;
      while(ix < e.RowIndex + e.RowCount)
      {
        ix++;
      }
      while(ix < tblErrors.Rows.Count)
      {
        ix++;
      }
    }

    /// <summary>
    /// When a row is added, renumbers every row, fills a blank X by extending the last two points
    /// in a straight line, and fills a blank error with 0. Example: with X of 10 and 12 above, a
    /// new row gets 14; the first row gets 0 and the second copies the first. Setting values here
    /// raises Change, not Add, so the handler does not loop.
    /// </summary>
    private void tblErrors_RowChanged(object sender, DataRowChangeEventArgs e)
    {
      if(e.Action == DataRowAction.Add)
      {
        for(int ix = 0; ix < tblErrors.Rows.Count; ix++)
        {
          tblErrors.Rows[ix][0] = ix;
        }
        ushort T = (ushort)e.Row[0];
        if(e.Row[1].ToString() == "")
          e.Row[1] = (T == 0) ? (float)0 : (T == 1) ? (float)tblErrors.Rows[0][1] : (float)(2 * (float)tblErrors.Rows[T - 1][1] - (float)tblErrors.Rows[T - 2][1]);
        if(e.Row[2].ToString() == "")
          e.Row[2] = 0;
      }
    }

    /// <summary>
    /// Replaces the encoder table with points from a text file. Blank lines, and lines whose first
    /// token does not start with a digit or sign, are skipped; the header line written by export is
    /// one of these. Every other line must hold exactly two numbers, and more than MAX_ERRORPOINTS
    /// points fails. The table is filled only after the whole file has parsed.
    /// </summary>
    private void buttonErrImport_Click(object sender, EventArgs e)
    {
      if(openFileDialogText.ShowDialog() == DialogResult.OK)
      {
        Cursor Cur = Cursor.Current; Cursor.Current = Cursors.WaitCursor;
        dgvErrors.EndEdit();
        tblErrors.AcceptChanges();
        // EndEdit and AcceptChanges commit the grid's pending edit first, so the saved copy holds
        // the rows as shown.
        DataTable tblErrorsSaved = tblErrors.Copy();
        tblErrors.Clear();
        try
        {
          using(StreamReader SR = new StreamReader(openFileDialogText.OpenFile()))
          {
            List<float[]> Points = new List<float[]>();
            for(;;)
            {
              string Input = SR.ReadLine();
              if(Input == null)
                break;
              string[] Tokens = Input.Split("\t ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
              if(Tokens.Length == 0)
                continue;
              if(!char.IsDigit(Tokens[0][0]) && Tokens[0][0] != '+' && Tokens[0][0] != '-')
                continue;
              if(Tokens.Length != 2)
                throw new Exception("Wrong file format");
              if(Points.Count >= MAX_ERRORPOINTS)
                throw new Exception("Maximal number of compensation points is " + MAX_ERRORPOINTS);
              Points.Add(new float[] { Convert.ToSingle(Tokens[0]), Convert.ToSingle(Tokens[1]) });
            }
            tblErrors.RowChanged -= new DataRowChangeEventHandler(tblErrors_RowChanged);
            for(int ix = 0; ix < Points.Count; ix++)
            {
              tblErrors.Rows.Add(ix, Points[ix][0], Points[ix][1]);
            }
            tblErrors.RowChanged += new DataRowChangeEventHandler(tblErrors_RowChanged);
          }
        }
        catch(Exception x)
        {
          Cursor.Current = Cur;
          // The grid stays bound to tblErrors, so the saved rows go back into it.
          tblErrors.Merge(tblErrorsSaved);
          MessageBox.Show(x.Message, "File error");
        }
        Cursor.Current = Cur;
      }
    }

    /// <summary>
    /// Writes a header line, then one line per point with X and error separated by a tab, at seven
    /// significant digits; import reads this format back.
    /// </summary>
    private void buttonErrExport_Click(object sender, EventArgs e)
    {
      if(saveFileDialogText.ShowDialog() == DialogResult.OK)
      {
        try
        {
          using(StreamWriter SW = new StreamWriter(saveFileDialogText.OpenFile()))
          {
            dgvErrors.EndEdit();
            tblErrors.AcceptChanges();
            SW.WriteLine("## Encoder error table");
            for(int ix = 0; ix < tblErrors.Rows.Count; ix++)
            {
              SW.WriteLine(((float)tblErrors.Rows[ix][1]).ToString("G7") + "\t" + ((float)tblErrors.Rows[ix][2]).ToString("G7"));
            }
          }
        }
        catch(Exception x)
        {
          MessageBox.Show(x.Message, "File error");
        }
      }
    }

    /// <summary>
    /// Clears every row; GetFlashOptions then reports the encoder table as empty.
    /// </summary>
    private void buttonClear_Click(object sender, System.EventArgs e)
    {
      tblErrors.Clear();
    }

    private void bUpdate_Click(object sender, EventArgs e)
    {
      UpdateGuiFromXcd();
    }

    /// <summary>
    /// Builds nine fixed rows with NaN X and Y values, and NaN shows as a blank cell through the
    /// formatting handlers.
    /// </summary>
    private void Hall2dTableBuild()
    {
      tblHall2d = new DataTable();
      tblHall2d.Columns.Add("          ", typeof(ushort));
      tblHall2d.Columns.Add("X voltage (%)", typeof(float));
      tblHall2d.Columns.Add("Y voltage (%)", typeof(float));
      for(int ix = 0; ix < 9; ix++)
        tblHall2d.Rows.Add(ix + 1, float.NaN, float.NaN);
      dgvHall2d.DataSource = tblHall2d;
      // # column style
      dgvHall2d.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvHall2d.Columns[0].DefaultCellStyle.BackColor = dgvHall2d.ColumnHeadersDefaultCellStyle.BackColor;
      dgvHall2d.Columns[0].ReadOnly = true;
      dgvHall2d.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;

      // X column style
      dgvHall2d.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      dgvHall2d.Columns[1].DefaultCellStyle.Format = "G7";
      ((DataGridViewTextBoxColumn)dgvHall2d.Columns[1]).MaxInputLength = 12;
      dgvHall2d.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;

      // Error column style
      dgvHall2d.Columns[2].SortMode = DataGridViewColumnSortMode.NotSortable;
      dgvHall2d.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      dgvHall2d.Columns[2].DefaultCellStyle.Format = "G7";
      ((DataGridViewTextBoxColumn)dgvHall2d.Columns[2]).MaxInputLength = 6;
    }

    /// <summary>
    /// Reads nine X, Y float pairs that start 4 bytes into the payload, after the marker and count
    /// words; the row number column is rewritten as 0 to 8.
    /// </summary>
    private void Hall2dTableDecode(byte[] Flash, int Ind, int Len)
    {
      for(int ix = 0; ix < 9; ix++)
      {
        DataRow R = tblHall2d.Rows[ix];
        R[0] = ix;
        R[1] = BitConverter.ToSingle(Flash, Ind + 4 + 8 * ix);
        R[2] = BitConverter.ToSingle(Flash, Ind + 4 + 8 * ix + 4);
      }
    }

    /// <summary>
    /// Builds the 76-byte payload: marker 0xFF, count 9, then nine X, Y pairs of 4-byte floats (4 +
    /// 9 * 8 = 76).
    /// </summary>
    private byte[] Hall2dTableEncode()
    {
      byte[] Hall2d = new byte[76];
      Buffer.BlockCopy(BitConverter.GetBytes((ushort)0xFF), 0, Hall2d, 0, 2);
      Buffer.BlockCopy(BitConverter.GetBytes((ushort)9), 0, Hall2d, 2, 2);
      for(int ix = 0; ix < 9; ix++)
      {
        Buffer.BlockCopy(BitConverter.GetBytes((float)tblHall2d.Rows[ix][1]), 0, Hall2d, 4 + ix * 8, 4);
        Buffer.BlockCopy(BitConverter.GetBytes((float)tblHall2d.Rows[ix][2]), 0, Hall2d, 4 + ix * 8 + 4, 4);
      }
      return Hall2d;
    }

    /// <summary>
    /// NaN values are shown as blank cells.
    /// </summary>
    private void dgvHall2d_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
      if(e.ColumnIndex > 0 && float.IsNaN((float)e.Value))
      {
        e.Value = "";
        e.FormattingApplied = true;
      }
    }
    /// <summary>
    /// A blank entry is stored as NaN, matching the formatting handler, so a cleared cell shows
    /// blank again.
    /// </summary>
    private void dgvHall2d_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
      if(e.ColumnIndex > 0 && e.Value.ToString().Trim() == "")
      {
        e.Value = float.NaN;
        e.ParsingApplied = true;
      }
    }

    /// <summary>
    /// Writes the RAM columns as text: a configuration section, then one section per axis, with
    /// each line giving the name, the zero-padded id and the value. For example, id 900 prints as
    /// 000900. Column 2 * (ax + 1) is axis ax's RAM column. FilterIndex 1 makes the dialog offer
    /// the text type first.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
      saveFileDialogFlash.FilterIndex = 1;
      if(saveFileDialogFlash.ShowDialog() == DialogResult.OK)
      {
        Cursor = Cursors.WaitCursor;
        lStatus.Visible = true;
        try
        {
          using(StreamWriter SW = new StreamWriter(saveFileDialogFlash.FileName))
          {
            SW.WriteLine("[Configuration section]");
            for(int ix = 0; ix < ConfTblDesc.Length; ix++)
            {
              SW.WriteLine(String.Format("{0,-16} ({1,-6:000000}) = {2}", ConfTblDesc[ix].Head, ConfTblDesc[ix].idVar, tblConfig.Rows[ix][2]));
            }
            for(int ix = ConfTblDesc.Length; ix < tblConfig.Rows.Count; ix++)
            {
              SW.WriteLine(String.Format("{0,-16} ({1,-6:000000}) = {2}", tblConfig.Rows[ix][0], FlashVars.Ids[ix + tblFlashConfigIndex - ConfTblDesc.Length], tblConfig.Rows[ix][2]));
            }
            for(int ax = 0; ax < Form1.Xcd2Controller.GetAxisNum(); ax++)
            {
              SW.WriteLine("");
              SW.WriteLine("[Variables section for axis " + ax + "]");
              for(int ix = 0; ix < VarsTblDesc.Length; ix++)
              {
                SW.WriteLine(String.Format("{0,-16} ({1,-6:000000}) = {2}", VarsTblDesc[ix].Head, VarsTblDesc[ix].idVar, tblFlashVars.Rows[ix][2 * (ax + 1)]));
              }
              for(int ix = VarsTblDesc.Length; ix < tblFlashVars.Rows.Count; ix++)
              {
                SW.WriteLine(String.Format("{0,-16} ({1,-6:000000}) = {2}", tblFlashVars.Rows[ix][0], FlashVars.Ids[ix + tblFlashVarsIndex - VarsTblDesc.Length], tblFlashVars.Rows[ix][2 * (ax + 1)]));
              }
            }
          }
        }
        finally
        {
          // The finally block restores the cursor and hides the status label even when writing
          // fails.
          Cursor = Cursors.Default;
          lStatus.Visible = false;
        }
      }
    }

    /// <summary>
    /// Base of the row descriptors: the variable id, the bit field it reads, and Values, whose
    /// index is the number stored in that field.
    /// </summary>
    private abstract class ConfTblRowDesc
    { // Configuration register descriptor
      public string Head;
      public ushort idVar, oBit, nBit; // Variable id, bit offset, bits number
      public object[] Values; // if not null, use specified list, otherwise use numerical values
      public object Default;

      public ConfTblRowDesc(string aHead, ushort aidVar, ushort aoBit, ushort anBit, object[] aValues, object aDefault)
      {
        Head = aHead;
        idVar = aidVar;
        oBit = aoBit;
        nBit = anBit;
        Values = aValues;
        Default = aDefault;
      }
    }

    /// <summary>
    /// Check rows default to Values false, true, so a clear bit shows unchecked.
    /// </summary>
    private class ConfTblRowCheckDesc : ConfTblRowDesc
    {
      public ConfTblRowCheckDesc(string aHead, ushort aidVar, ushort aoBit, ushort anBit, object[] aValues, object Default) :
        base(aHead, aidVar, aoBit, anBit, aValues, Default)
      {
        if(Values == null) Values = new object[] { false, true };
      }
    }

    /// <summary>
    /// List rows show List in a combo box. When Values is null it copies List, so the index in List
    /// is the stored number.
    /// </summary>
    private class ConfTblRowListDesc : ConfTblRowDesc
    {
      public string[] List;
      public int[] Tag;

      public ConfTblRowListDesc(string aHead, string[] aList, int[] aTag, ushort aidVar, ushort aoBit, ushort anBit, object[] aValues, object Default) :
        base(aHead, aidVar, aoBit, anBit, aValues, Default)
      {
        List = aList;
        Tag = aTag;
        if(Values == null)
        {
          Values = Array.ConvertAll(List, S => (object)S);
        }
      }
    }

    /// <summary>
    /// Numeric rows have no Values, so the field's number is shown as it is.
    /// </summary>
    private class ConfTblRowIntDesc : ConfTblRowDesc
    {
      public ConfTblRowIntDesc(string aHead, ushort aidVar, ushort aoBit, ushort anBit, object aDefault) :
        base(aHead, aidVar, aoBit, anBit, null, aDefault)
      {
      }
    }

  }
}
