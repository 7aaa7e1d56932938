// Part of the device stand-in (see README): what the stand-in answers. It is not the device's
// firmware and models no physics; it keeps what it is sent and gives it back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DeviceStandin
{
    /// <summary>
    /// The device's state and its answer to each request body [len, group, command, data...].
    /// A null answer is no answer at all.
    /// </summary>
    public class Device
    {
        public byte Family = 128, Type = 5, Axes = 2, GyroType = 0, CameraType = 0;
        public byte[] Firmware = { 1, 0, 0, 0 }, AppVersion = { 1, 0, 0, 0 };
        public uint Serial = 12345;
        public int MoveMillis = 300;
        /// <summary>A boot loader that refuses every record (StatusErrorPageWrite) and stays in boot.</summary>
        public bool BootFails;

        int axis;
        readonly Dictionary<int, uint> vars = new Dictionary<int, uint>();
        readonly Dictionary<byte, byte[]> flash = new Dictionary<byte, byte[]>();
        readonly List<byte> program = new List<byte>();
        readonly Dictionary<int, byte[]> bridge = new Dictionary<int, byte[]>();
        public readonly Dictionary<int, byte[]> Settings = new Dictionary<int, byte[]>();
        readonly byte[] gyroRegisters = new byte[256];
        public readonly byte[] CameraRegisters = new byte[256];
        readonly DateTime[] moveEnds = new DateTime[8];
        public readonly float[] Velocity = new float[8], OpenLoopCommand = new float[8];
        public double PositionCommand;
        public bool Enabled;
        public readonly Dictionary<int, byte[]> Monitors = new Dictionary<int, byte[]>();
        public byte Address = 0xA4, ControlMode;

        public const int FlashSize = 0x4000;

        public float GetFloat(int id, int ax) { return BitConverter.ToSingle(BitConverter.GetBytes(GetRaw(id, ax)), 0); }
        public void SetFloat(int id, int ax, float v) { SetRaw(id, ax, BitConverter.ToUInt32(BitConverter.GetBytes(v), 0)); }

        public uint GetRaw(int id, int ax)
        {
            switch (id)
            {
                case 980: return ToRaw(axis);
                case 981: return ToRaw(Axes);
                case 950: return program.Count >= 4 ? BitConverter.ToUInt32(program.ToArray(), 0) : 0;
                case 951: return program.Count >= 18 ? BitConverter.ToUInt16(program.ToArray(), 16) : 0u;
                case 900:
                    uint v;
                    vars.TryGetValue(Key(id, ax), out v);
                    return DateTime.Now < moveEnds[ax & 7] ? v | 0x08 : v & ~0x08u;
            }
            // A variable once read is one the device holds, and so one it saves to flash. The
            // servo period (24) starts at 0.1 ms, the rest at 0.
            uint r;
            if (!vars.TryGetValue(Key(id, ax), out r))
                vars[Key(id, ax)] = r = id == 24 ? ToRaw(0.1f) : 0;
            return r;
        }

        public void SetRaw(int id, int ax, uint raw) { vars[Key(id, ax)] = raw; }

        static int Key(int id, int ax) { return ax << 16 | id; }
        static uint ToRaw(float f) { return BitConverter.ToUInt32(BitConverter.GetBytes(f), 0); }

        public byte[] Answer(byte[] body)
        {
            byte group = body[1], cmd = body[2];
            byte[] d = body.Skip(3).ToArray();
            switch (group)
            {
                case 0: return Link(cmd, d);
                case 1: return Sys(cmd, d);
                case 2: return cmd == 7 ? Reply(2, cmd, 1) : cmd == 4 ? Reply(2, cmd, (byte)(BootFails ? 0 : 1)) : cmd == 3 ? Reply(2, 2, (byte)(BootFails ? 4 : 0)) : null;
                case 3: return App(cmd, d);
                case 4: return CameraType == 0 ? null : Camera(cmd, d);
                case 5: return Servo(cmd, d);
                case 6: return Vars(cmd, d);
            }
            return null;
        }

        static byte[] Reply(byte group, byte cmd, params byte[] data)
        {
            var r = new List<byte> { (byte)(data.Length + 3), group, cmd };
            r.AddRange(data);
            return r.ToArray();
        }

        static byte[] Join(params IEnumerable<byte>[] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }

        byte[] Link(byte cmd, byte[] d)
        {
            switch (cmd)
            {
                case 4: Address = d[0]; return Reply(0, cmd, 1);
                case 5: axis = d[0]; return Reply(0, cmd, 1);
                case 7: return Reply(0, cmd, 0);
                case 8: return Reply(0, cmd, (byte)(d[0] < 3 ? d[0] : 0xFF));
                case 9:
                    byte[] buf = Buffer(d[0]);
                    Array.Copy(d, 2, buf, d[1], Math.Min(d.Length - 2, 256 - d[1]));
                    return Reply(0, cmd, 1);
                case 10:
                    return Reply(0, cmd, Join(new byte[] { 1 }, Buffer(d[0]).Skip(d[1]).Take(d[2])));
            }
            return null;
        }

        byte[] Buffer(int channel)
        {
            byte[] b;
            if (!bridge.TryGetValue(channel, out b))
                bridge[channel] = b = new byte[512];
            return b;
        }

        public byte[] Flash(byte area)
        {
            byte[] f;
            if (!flash.TryGetValue(area, out f))
            {
                flash[area] = f = new byte[FlashSize];
                for (int i = 0; i < f.Length; i++) f[i] = 0xFF;
            }
            return f;
        }

        byte[] Sys(byte cmd, byte[] d)
        {
            // Flash requests carry the device's address and the key 0x5A; others are refused.
            if ((cmd == 7 || cmd == 19 || cmd == 20) && (d[0] != Address || d[1] != 0x5A))
                return Reply(1, cmd, 0);
            switch (cmd)
            {
                case 6:
                    LoadVarsFromFlash();
                    return Reply(1, cmd, 1);
                case 7:
                    if ((d[2] & 1) != 0)
                        SaveVarsToFlash();
                    return Reply(1, cmd, 1);
                case 8: return Reply(1, cmd, GyroType);
                case 10: return Reply(1, cmd, Join(Firmware, BitConverter.GetBytes(Serial), new[] { Family, Type }, AppVersion));
                case 13: return Reply(1, cmd, (byte)(program.Count > 0 ? 1 : 0));
                case 14: case 15: case 16: case 17: return Reply(1, cmd, 1);
                case 18: return Reply(1, cmd, 0, 0, 0, 0);
                case 19:
                    byte[] e = Flash(d[2]);
                    for (int i = 0; i < e.Length; i++) e[i] = 0xFF;
                    return Reply(1, cmd, 1);
                case 20:
                    Array.Copy(d, 5, Flash(d[2]), BitConverter.ToUInt16(d, 3) * 32, d.Length - 5);
                    return Reply(1, cmd, 1);
                case 21:
                    int at = BitConverter.ToUInt16(d, 1) * 32;
                    return Reply(1, cmd, Enumerable.Range(at, 32).Select(i => i < FlashSize ? Flash(d[0])[i] : (byte)0xFF).ToArray());
                case 22: return Reply(1, cmd, 1);
                case 23: return Reply(1, cmd, Axes);
                case 24:
                    int start = BitConverter.ToUInt16(d, 0) * 40;
                    while (program.Count < start + d.Length - 2) program.Add(0);
                    for (int i = 2; i < d.Length; i++) program[start + i - 2] = d[i];
                    return Reply(1, cmd, 1);
                case 25:
                    return Reply(1, cmd, program.Skip(BitConverter.ToUInt16(d, 0) * 40).Take(40).ToArray());
                case 26: return Reply(1, cmd, new byte[64]);
                case 27: return Reply(1, cmd, System.Text.Encoding.ASCII.GetBytes("Device stand-in " + d[0]));
            }
            return null;
        }

        /// <summary>
        /// Per axis, one variables record (signature 0xAA01) of every variable the axis holds:
        /// Adler-32 of the rest of the padded record, signature, padded length, two spare bytes,
        /// the ids, then the values ending at the record's end. A length of 0xFFFF ends the chain.
        /// </summary>
        void SaveVarsToFlash()
        {
            byte[] f = Flash(0);
            for (int i = 0; i < f.Length; i++) f[i] = 0xFF;
            int at = 0;
            for (int ax = 0; ax < Axes; ax++)
            {
                int[] ids = vars.Keys.Where(k => k >> 16 == ax).Select(k => k & 0xFFFF).OrderBy(k => k).ToArray();
                int size = (10 + 6 * ids.Length + 3) & ~3;
                byte[] rec = new byte[size];
                BitConverter.GetBytes((ushort)0xAA01).CopyTo(rec, 4);
                BitConverter.GetBytes((ushort)size).CopyTo(rec, 6);
                for (int i = 0; i < ids.Length; i++)
                {
                    BitConverter.GetBytes((ushort)ids[i]).CopyTo(rec, 10 + 2 * i);
                    BitConverter.GetBytes(GetRaw(ids[i], ax)).CopyTo(rec, size - 4 * ids.Length + 4 * i);
                }
                BitConverter.GetBytes(Adler32(rec, 4, size - 4)).CopyTo(rec, 0);
                rec.CopyTo(f, at);
                at += size;
            }
        }

        /// <summary>
        /// A software reset is a power-up: the RAM variables come back from the variables records
        /// of the Vars section, one record an axis, and the others start again.
        /// </summary>
        void LoadVarsFromFlash()
        {
            vars.Clear();
            byte[] f = Flash(0);
            for (int at = 0, ax = 0; at + 8 <= f.Length;)
            {
                int size = (BitConverter.ToUInt16(f, at + 6) + 3) & ~3;
                if (size == 0 || size > 0xFFFF)
                    break;
                if (BitConverter.ToUInt16(f, at + 4) == 0xAA01)
                {
                    int n = (size - 10) / 6;
                    for (int i = 0; i < n; i++)
                        SetRaw(BitConverter.ToUInt16(f, at + 10 + 2 * i), ax, BitConverter.ToUInt32(f, at + size - 4 * (n - i)));
                    ax++;
                }
                at += size;
            }
        }

        static uint Adler32(byte[] data, int offset, int count)
        {
            uint a = 1, b = 0;
            for (int i = offset; i < offset + count; i++)
            {
                a = (a + data[i]) % 65521;
                b = (b + a) % 65521;
            }
            return b << 16 | a;
        }

        byte[] App(byte cmd, byte[] d)
        {
            byte[] kept;
            switch (cmd)
            {
                case 1:
                    if (d.Length > 0) ControlMode = d[0];
                    return Reply(3, cmd, ControlMode);
                case 4: return Reply(3, cmd, GyroType);
                case 8:
                    if (d.Length > 1) gyroRegisters[d[0]] = d[1];
                    return Reply(3, cmd, gyroRegisters[d[0]]);
                case 2: case 6:
                    Settings[0x300 | cmd] = d;
                    // The drift state shows in variable 4367.
                    if (cmd == 6)
                        SetFloat(4367, axis, d[0] != 0 ? 1 : 0);
                    return Reply(3, cmd, 1);
                case 7:
                    int key = 0x10000 | d[0] << 8 | d[1];
                    if (d.Length >= 14)
                        Settings[key] = d.Skip(2).ToArray();
                    else
                        return Reply(3, cmd, Settings.TryGetValue(key, out kept) ? kept : new byte[12]);
                    return Reply(3, cmd, 1);
            }
            return null;
        }

        byte[] Camera(byte cmd, byte[] d)
        {
            byte[] kept;
            switch (cmd)
            {
                // Bypass registers from 0x80 up are read-only: a write there answers no device code.
                case 1:
                    if (d[0] >= 0x80)
                        return Reply(4, cmd, 0);
                    Array.Copy(d, 1, CameraRegisters, d[0], Math.Min(d.Length - 1, 256 - d[0]));
                    return Reply(4, cmd, 0x30);
                // A read naming a bus device skips the device byte its write stored first. Past
                // the last register it answers zeros, as many bytes as were asked.
                case 2:
                    return Reply(4, cmd, Join(new byte[] { 1 }, CameraRegisters.Skip(d[0] + (d.Length > 2 ? 1 : 0)).Concat(new byte[d[1]]).Take(d[1])));
                case 13: case 14: return Reply(4, cmd, CameraType);
                case 4: case 5: case 7: case 11: case 15: case 0x24:
                    if (d.Length > 0) Settings[cmd] = d;
                    return Reply(4, cmd, Settings.TryGetValue(cmd, out kept) ? kept[0] : (byte)0);
                case 8:
                    if (d.Length >= 4) Settings[cmd] = d;
                    if (d.Length > 0) return Reply(4, cmd, 1);
                    return Settings.TryGetValue(cmd, out kept) ? Reply(4, cmd, (byte)(kept[1] != 0 ? 0x08 : 0), kept[2], kept[3]) : Reply(4, cmd, 0, 0, 0);
                case 16: return Reply(4, cmd, 1);
                case 0x20:
                    Settings[cmd] = d;
                    return Reply(4, cmd, 1);
                case 0x21: case 0x23:
                    // The value follows the bypass device byte at register 0x07 (AEX) or 0x27 (CVBS).
                    int value = cmd == 0x23 ? 0x07 + 1 : 0x27 + 1;
                    if (d.Length > 0) CameraRegisters[value] = d[0];
                    return Reply(4, cmd, 1, CameraRegisters[value]);
                case 0x22: case 0x30: case 0x31:
                    if (d.Length > 0) Settings[cmd] = d;
                    if (!Settings.TryGetValue(cmd, out kept)) kept = new byte[4];
                    return cmd == 0x30 ? Reply(4, cmd, kept[1]) : Reply(4, cmd, kept.Take(cmd == 0x22 ? 4 : 3).ToArray());
            }
            return null;
        }

        byte[] Servo(byte cmd, byte[] d)
        {
            switch (cmd)
            {
                case 2:
                    int ax = d.Length > 4 ? d[4] : axis;
                    SetRaw(9, ax, BitConverter.ToUInt32(d, 0));
                    moveEnds[ax & 7] = DateTime.Now.AddMilliseconds(MoveMillis);
                    return Reply(5, cmd, 1);
                case 3:
                    Velocity[d[4] & 7] = BitConverter.ToSingle(d, 0);
                    return Reply(5, cmd, 1);
                case 4:
                    int oax = d.Length > 4 ? d[4] : axis;
                    uint status = GetRaw(900, oax);
                    SetRaw(900, oax, BitConverter.ToSingle(d, 0) != 0 ? status | 0x100 : status & ~0x100u);
                    OpenLoopCommand[oax & 7] = BitConverter.ToSingle(d, 0);
                    return Reply(5, cmd, 1);
                case 10:
                    Array.Clear(Velocity, 0, Velocity.Length);
                    return Reply(5, cmd, 1);
                case 13:
                    SetRaw(BitConverter.ToUInt16(d, 1), d[0], BitConverter.ToUInt32(d, 3));
                    return Reply(5, cmd, 1);
                case 7: case 8:
                    Enabled = cmd == 7;
                    return Reply(5, cmd, 1);
                case 20:
                    PositionCommand = BitConverter.ToSingle(d, 0);
                    return Reply(5, cmd, 1);
            }
            return null;
        }

        byte[] Vars(byte cmd, byte[] d)
        {
            var values = new List<byte>();
            switch (cmd)
            {
                case 4:
                    for (int i = 0; i + 1 < d.Length; i += 2)
                        values.AddRange(BitConverter.GetBytes(GetRaw(BitConverter.ToUInt16(d, i), axis)));
                    return Reply(6, cmd, values.ToArray());
                case 0x84:
                    for (int i = 0; i + 2 < d.Length; i += 3)
                        values.AddRange(BitConverter.GetBytes(GetRaw(BitConverter.ToUInt16(d, i), d[i + 2])));
                    return Reply(6, cmd, values.ToArray());
                case 6:
                    for (int i = 0; i + 5 < d.Length; i += 6)
                        SetRaw(BitConverter.ToUInt16(d, i), axis, BitConverter.ToUInt32(d, i + 2));
                    return Reply(6, cmd, 1);
                case 0x86:
                    for (int i = 0; i + 6 < d.Length; i += 7)
                        SetRaw(BitConverter.ToUInt16(d, i), d[i + 6], BitConverter.ToUInt32(d, i + 2));
                    return Reply(6, cmd, 1);
                case 2:
                    Monitors[d[0]] = d.Skip(1).ToArray();
                    return Reply(6, cmd, 1);
                case 7:
                    Monitors.Remove(d[0]);
                    return Reply(6, cmd, 1);
            }
            return null;
        }
    }
}
