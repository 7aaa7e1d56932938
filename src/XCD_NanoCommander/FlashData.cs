/*
 * Converts firmware images between byte arrays and Motorola S-record text, and builds and checks
 * checksummed data blocks. EncodeS19 writes an S0 header holding a 32-bit target code, S3 data
 * records for each segment, and an S5 record count. DecodeS19 reverses this for one contiguous run
 * of records, using the header's target code to decide byte-pair swapping and how far the address
 * moves per record. EncodeRecord lays out a signed, length-prefixed block padded to four bytes,
 * and ValidateFlash walks a sequence of such blocks, checking each checksum until an erased header
 * or the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace XCD_NanoCommander
{
    class FlashData
    {
        /// <summary>
        /// Target codes stored in the S0 header. The two Piccolo codes turn on byte-pair swapping
        /// and 16-bit word addressing. The STM32 OTP code uses 32-byte records and byte addressing.
        /// </summary>
        public const ushort targetPiccoloFlash = 0x0001;
        public const ushort targetPiccoloOTP = 0x0002;
        public const ushort targetStm32FxxOTP = 0x0003;

        public const ushort VarStoreSignature = 0xAA01;
        public const ushort ProgStoreSignature = 0xAA51;
        public const ushort ModeAndSafetySignature = 0xA51A;
        public const ushort IoConfigSignature = 0xA501;
        public const ushort EncCompSignature = 0xA353;
		public const ushort RevisionSignature = 0xAA55;
        public const ushort ConfigSignature = 0xA5AA;
        public const ushort SafetySignature = 0xA53A;
        public const ushort AnalogConfigSignature = 0xA10A;
        public const ushort ExtAnalogConfigSignature = 0xA105;
        public const ushort PinsConfigSignature = 0xA555;
        public const ushort CommunicationConfigSignature = 0xA503;
        public const ushort BridgeConfigSignature = 0xA504;
        public const ushort ServoConfigSignature = 0xAA35;
        public const ushort LookupConfigSignature = 0xAD15;
        public const ushort GyroscopeConfigSignature = 0xAA45;
        public const ushort Hall2dLutIndex = 0xFF;
        public const ushort Hall2dLutLength = 9;

        /// <summary>
        /// An image and the address of its first byte, in target units: bytes for the STM32 OTP
        /// target, 16-bit words for the others, matching how EncodeS19 advances the address.
        /// </summary>
        public class S19Segment
        {
            public byte[] Binary;
            public uint StartAddress;

            public S19Segment(byte[] Flash, uint Address)
            {
                Binary = Flash;
                StartAddress = Address;
            }
            public S19Segment()
            {
            }
        }

        public static string EncodeS19(List<S19Segment> segments, uint Target)
        {
            StringBuilder retVal = new StringBuilder(0x5000);
            bool swapEndianness = (Target == targetPiccoloFlash) || (Target == targetPiccoloOTP);
            // Data bytes per S3 record.
            int maxPayload = ((Target == targetStm32FxxOTP) ? 32 : 16);

            byte[] TargetBytes = BitConverter.GetBytes(Target);
            // The checksum begins with the count byte 5, which covers the four target bytes plus
            // the checksum byte.
            int checksum = (5 + 0x00 + 0x00 + 0x00 + 0x00);

            retVal.Append("S005");
            // Bytes are taken from index 3 down, so on a little-endian host the target goes out
            // most significant first; target 1 is written as 00000001.
            for (int i = 3; i >= 0; i--)
            {
                checksum += TargetBytes[i];
                retVal.Append(TargetBytes[i].ToString("X2"));
            }
            // S-record checksum: the one's complement of the low byte of the sum of count, address
            // and data bytes.
            retVal.Append(((~checksum) & 0xFF).ToString("X2"));
            retVal.AppendLine();

            // Counts the data records for the S5 terminator. As a UInt16, it wraps past 65535.
            UInt16 linecount = 0x0000;

            for (int segIndex = 0; segIndex < segments.Count; segIndex ++)
            {
                UInt32 currentAddr = segments[segIndex].StartAddress;
                int byteCounter = 0;
                // A swapped segment goes out in whole pairs; an odd one ends with an 0xFF pad.
                int segLength = segments[segIndex].Binary.Length + (swapEndianness ? segments[segIndex].Binary.Length & 1 : 0);
                // Example: a 5-byte Piccolo segment gives segLength 6 and one record with count
                // 0x0B. Its data is b1 b0 b3 b2 FF b4, and the address then advances by 3.
                while (byteCounter < segLength)
                {
                    int linePayload = segLength - byteCounter;
                    if (linePayload > maxPayload)
                        linePayload = maxPayload;

                    retVal.Append("S3");
                    // The count byte covers the payload, the four address bytes and the checksum
                    // byte.
                    checksum = linePayload + 5;
                    retVal.Append((linePayload + 5).ToString("X2"));

                    byte[] addressBytes = BitConverter.GetBytes(currentAddr);
                    for (int i = 3; i >= 0; i--)
                    {
                        checksum += addressBytes[i];
                        retVal.Append(addressBytes[i].ToString("X2"));
                    }

                    for (int i = 0; i < linePayload; i++)
                    {
                        int j = byteCounter + i;
                        // Piccolo images are written with each pair of bytes exchanged (index ^
                        // 1), so byte 0 goes out as byte 1 and back.
                        if (swapEndianness)
                            j = j ^ 1;
                        // The slot past the image end, which is the pad of an odd swapped segment,
                        // is filled with 0xFF.
                        byte b = j < segments[segIndex].Binary.Length ? segments[segIndex].Binary[j] : (byte)0xFF;
                        checksum += b;
                        retVal.Append(b.ToString("X2"));
                    }

                    retVal.Append(((~checksum) & 0xFF).ToString("X2"));
                    retVal.AppendLine();

                    byteCounter += linePayload;
                    //the target addresses during programming assume 2 bytes sequential memory storage
                    if (Target == targetStm32FxxOTP)
                        currentAddr += (uint)linePayload;
                    else
                        currentAddr += (uint)(linePayload / 2);
                    linecount++;
                }
            }

            // The record count goes out high byte first. The 3 in the checksum is the count byte,
            // covering two data bytes and the checksum.
            byte[] linecountBytes = BitConverter.GetBytes(linecount);
            retVal.Append("S503");
            retVal.Append(linecountBytes[1].ToString("X2"));
            retVal.Append(linecountBytes[0].ToString("X2"));
            retVal.Append(((~(3 + linecountBytes[1] + linecountBytes[0])) & 0xFF).ToString("X2"));
            retVal.AppendLine();

            return retVal.ToString();
        }

        /// <summary>
        /// Convenience form for a single image starting at Address.
        /// </summary>
        public static string EncodeS19(byte[] Flash, uint Target, uint Address)
        {
            List<S19Segment> segment = new List<S19Segment>();
            segment.Add(new S19Segment(Flash, Address));
            return EncodeS19(segment, Target);
        }

        /// <summary>
        /// Expects the header at S19[0], the S503 terminator as the last element and only S3
        /// records between. A trailing blank element therefore breaks the terminator checks. Any
        /// parse or Substring failure ends in the catch below.
        /// </summary>
        public static byte[] DecodeS19(string[] S19, out uint Target, out uint StartAddr)
        {
            try {
                List<byte> Flash = new List<byte>();
                byte temp;

                int OldAddress = -1;
                int StartAddress = -1;

                if (S19[0].Substring(0, 4) != "S005")
                    throw new Exception("1");

                int i;

                int TempTest = 5;
                uint TempTarget = 0;
                // Reads the target code most significant byte first, reversing the encoder's
                // order.
                for (int j = 0; j < 4; j++)
                {
                    temp = Convert.ToByte(S19[0].Substring(4 + 2 * j, 2), 16);
                    TempTest += temp;
                    TempTarget = 256 * TempTarget + temp;
                }

                temp = Convert.ToByte(S19[0].Substring(12, 2), 16);
                if ((~TempTest & 0xFF) != temp)
                    throw new Exception("2");

                bool swapEndianness = (TempTarget == targetPiccoloFlash) || (TempTarget == targetPiccoloOTP);

                for (i = 1; i < S19.Length - 1; i++)
                {
                    if (S19[i].Substring(0, 2) != "S3")
                        throw new Exception("3");
                    int length = Convert.ToByte(S19[i].Substring(2, 2), 16);
                    // The count covers address, data and checksum, so a line must be "S3" plus two
                    // count characters plus 2×count characters.
                    if (2 * length != S19[i].Length - 4)
                        throw new Exception("4");

                    TempTest = length;
                    Int32 Address = 0;
                    for (int j = 0; j < 4; j++)
                    {
                        temp = Convert.ToByte(S19[i].Substring(4 + 2 * j, 2), 16);
                        TempTest += temp;
                        Address = 256 * Address + temp;
                    }
                    // The first record sets the start address. Each later record must begin
                    // exactly where the previous one ended, so a file with gaps or several
                    // segments is rejected.
                    if (StartAddress == -1)
                        OldAddress = StartAddress = Address;
                    else if (OldAddress != Address)
                        throw new Exception("5582");

                    for (int j = 0; j < length - 5; j++)
                    {
                        // With swapping, index ^ 2 exchanges neighbouring two-character hex bytes
                        // (offsets 12↔14, 16↔18), undoing the encoder's j ^ 1. Any 0xFF pad byte
                        // is kept in the result.
                        int index = 12 + 2 * j;
                        if (swapEndianness)
                            index = index ^ 2;
                        temp = Convert.ToByte(S19[i].Substring(index, 2), 16);
                        TempTest += temp;
                        Flash.Add(temp);
                    }
                    // verify the checksum
                    temp = Convert.ToByte(S19[i].Substring(2 + 2 * length, 2), 16);
                    if ((~TempTest & 0xFF) != temp)
                        throw new Exception("6");

                    // Same address step as the encoder: bytes for STM32 OTP, 16-bit words
                    // otherwise.
                    if (TempTarget == targetStm32FxxOTP)
                        OldAddress += (length - 5);
                    else
                        OldAddress += ((length - 5) / 2);

                }

                // Terminator indentification check
                // S503LLLLCC
                if (S19[i].Substring(0, 4) != "S503")
                    throw new Exception("7");

                // The terminator's count, read high byte first, must equal the number of data
                // lines, which is all lines minus header and terminator.
                int TempLines = Convert.ToByte(S19[i].Substring(4, 2), 16) * 256 + Convert.ToByte(S19[i].Substring(6, 2), 16);
                if (TempLines != S19.Length - 2)
                    throw new Exception("8");
                // Adding the whole TempLines still yields 3 + high + low, because the high byte
                // times 256 drops out under & 0xFF.
                if ((~(3 + (TempLines >> 8) + TempLines) & 0xFF) != Convert.ToByte(S19[i].Substring(8, 2), 16))
                    throw new Exception();

                // This is the retrun, always return just the Flash
                Target = TempTarget;
                StartAddr = (UInt32)StartAddress;
                return Flash.ToArray();
            }
            catch (Exception e)
            {
                // Every failure, including the bare numeric codes above, surfaces as one exception
                // with the inner text appended.
                throw new Exception("Wrong file format" + e.ToString());
            }
        }

        /// <summary>
        /// Block layout: checksum at 0–3, signature at 4–5, Length (content + 8) at 6–7 and content
        /// from 8, each in BitConverter's byte order.
        /// </summary>
        public static byte[] EncodeRecord(byte[] Content, ushort Signature)
        {
            ushort Length = (ushort)(Content.Length + 8);
            // Rounds up to a multiple of 4. Example: 5 content bytes give Length 13 and
            // TotalLength 16, with three zero pad bytes after the content.
            ushort TotalLength = (ushort)((Length + 3) & 0xFFFC);
            byte[] Block = new byte[TotalLength];
            Buffer.BlockCopy(BitConverter.GetBytes(Signature), 0, Block, 4, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(Length), 0, Block, 6, 2);
            Buffer.BlockCopy(Content, 0, Block, 8, Content.Length);
            // The checksum covers signature, length and content (offset 4, Length − 4 bytes), but
            // not the padding.
            UInt32 Adler = Compiler.Adler32(Block, 4, Length - 4);
            Buffer.BlockCopy(BitConverter.GetBytes(Adler), 0, Block, 0, 4);
            return Block;
        }

        /// <summary>
        /// Walks blocks laid out as EncodeRecord builds them. If fewer than 8 bytes remain at a
        /// block start, BitConverter throws rather than returning false.
        /// </summary>
        public static bool ValidateFlash(byte[] Flash)
        {
            int MapLength = Flash.Length;
            int Index = 0;

            while (Index < MapLength)
            {
                uint CRC = BitConverter.ToUInt32(Flash, Index);
                ushort pSignature = BitConverter.ToUInt16(Flash, Index + 4);
                ushort Length = BitConverter.ToUInt16(Flash, Index + 6);

                // A header with signature and length both 0xFFFF marks the start of unwritten
                // space, so validation succeeds there.
                if (pSignature == 0xFFFF && Length == 0xFFFF)
                    return true;

                if (CRC != Compiler.Adler32(Flash, Index + 4, Length - 4))
                    return false;

                // Steps by the same four-byte-rounded length EncodeRecord used when building the
                // block.
                Index += (Length + 3) & 0xFFFC;

            }

            // Without an erased marker, the last block must end exactly at the array end.
            return (Index == MapLength);
        }

    }
}
