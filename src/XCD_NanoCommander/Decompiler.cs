using System;
using System.Linq;
using System.IO;

namespace XCD_NanoCommander
{
    static class Decompiler
    {
        /// <summary>
        /// Whole buffer including the header, not just the instructions; header values locate the
        /// code range and the constant table inside it.
        /// </summary>
        private static byte[] Code;
        private static int cC;                                      // Program Counter
        /// <summary>
        /// Exclusive end of the instruction range, computed from the header's start and length.
        /// </summary>
        private static int nC;
        /// <summary>
        /// Compared with the line numbers in marker bytes, so it must advance once for every line
        /// of text emitted, block headers included.
        /// </summary>
        private static int cS;                                      // Source line counter
        private static StreamWriter SW;                             // Decompile output file

        private static int Jumps;
        /// <summary>
        /// Byte offset of the float constant table, whose entries are 4 bytes each.
        /// </summary>
        private static int Const;
        private static int Indent;                                  // Source level indentation

        private static bool IsTerm()
        {
            return (Code[cC] == (int)Compiler.IMC.PushVar ||
                Code[cC] == (int)Compiler.IMC.PushAxVar ||
                Code[cC] == (int)Compiler.IMC.PushExtVar ||
                Code[cC] == (int)Compiler.IMC.PushUserVar ||
                Code[cC] == (int)Compiler.IMC.PushFlag ||
                Code[cC] == (int)Compiler.IMC.PushAxFlag ||
                Code[cC] == (int)Compiler.IMC.PushConst ||
                Code[cC] == (int)Compiler.IMC.Skip ||
                (Code[cC] == (int)Compiler.IMC.CallSystem && Compiler.ComTable[Code[cC + 1]].Function));
        }

        /// <summary>
        /// Unary operators come after their operand in the stream; if the next byte is not one, the
        /// read is undone and an empty prefix is returned.
        /// </summary>
        private static string GetUnaryOp()
        {
            switch ((Compiler.IMC)Code[cC++])
            {
                case Compiler.IMC.OpMinus: return "-";
                case Compiler.IMC.OpInv: return "~";
                case Compiler.IMC.OpNot: return "!";
                default: { cC--; return ""; }
            }
        }

        /// <summary>
        /// Expr is the text so far, Rank its binding strength (10 for a single term, -1 for a comma
        /// list), and ParCount the arguments a function call still needs.
        /// </summary>
        private struct PartialExpr
        {
            public string Expr;
            public int Rank;
            public int ParCount;
            public PartialExpr(string E, int R) { Expr = E; Rank = R; ParCount = 0; }
            public PartialExpr(string E, int R, int C) { Expr = E; Rank = R; ParCount = C; }
        }

        /// <summary>
        /// Ranks run from bitwise (0) through comparison (1) and add/subtract (2) to
        /// multiply/divide (3); a non-operator byte is given back and yields rank -1.
        /// </summary>
        private static PartialExpr GetBinaryOp()
        {
            switch ((Compiler.IMC)Code[cC++])
            {
                case Compiler.IMC.OpAnd: return new PartialExpr("&", 0);
                case Compiler.IMC.OpOr: return new PartialExpr("|", 0);
                case Compiler.IMC.OpXor: return new PartialExpr("^", 0);
                case Compiler.IMC.OpEqu: return new PartialExpr("=", 1);
                case Compiler.IMC.OpNequ: return new PartialExpr("<>", 1);
                case Compiler.IMC.OpLess: return new PartialExpr("<", 1);
                case Compiler.IMC.OpMore: return new PartialExpr(">", 1);
                case Compiler.IMC.OpLessEqu: return new PartialExpr("<=", 1);
                case Compiler.IMC.OpMoreEqu: return new PartialExpr(">=", 1);
                case Compiler.IMC.OpAdd: return new PartialExpr("+", 2);
                case Compiler.IMC.OpSub: return new PartialExpr("-", 2);
                case Compiler.IMC.OpMul: return new PartialExpr("*", 3);
                case Compiler.IMC.OpDiv: return new PartialExpr("/", 3);
                default: { cC--; return new PartialExpr("", -1); }
            }
        }

        private static float GetConst(int Ind)
        {
            // For example, Const 200 and Ind 3 read the float stored in bytes 212 to 215.
            return BitConverter.ToSingle(Code, Const + 4 * Ind);
        }

        private static PartialExpr Term()
        {
            string s;
            int n = 0;

            Compiler.IMC Op = (Compiler.IMC)Code[cC++];

            // Opcodes 140 through 147 take a one-byte index into varNames.
            if ((byte)Op >= 140 && (byte)Op <= 147) s = Compiler.varNames[Code[cC++]];
            else if (Op == Compiler.IMC.PushExtVar)
            {
                // The ID is stored high byte first, so bytes 0x01 0x2C give 300.
                ushort ID = (ushort)((Code[cC++] << 8) | Code[cC++]);
                int k = Compiler.RunTimeVarsIds.IndexOf(ID);
                s = Compiler.RunTimeVarNames[k];
            }
            else if (Op == Compiler.IMC.PushUserVar) s = "V" + Code[cC++].ToString();
            else if (Op == Compiler.IMC.PushConst)
            {
                float d = GetConst(Code[cC++]);
                // A NaN constant prints as nothing, and Pair then leaves it out of a comma list.
                s = float.IsNaN(d) ? "" : d.ToString();
            }
            else if (Op == Compiler.IMC.CallSystem)
            {
                // The command index is read without advancing; the three-byte skip then passes it
                // and the two bytes after it, and nArgs goes into ParCount so Pair can fill in the
                // arguments.
                s = Compiler.Commands[Code[cC]] + "()";
                n = Compiler.ComTable[Code[cC]].nArgs;
                cC += 3;
            }
            else
            {
                // Any other term opcode is read as a string literal: a count byte followed by that
                // many characters.
                s = "\"";
                for (int i = Code[cC++]; i > 0; i--) s += ((char)Code[cC++]).ToString();
                s += "\"";
            }

            string U = GetUnaryOp();
            return new PartialExpr(U + s, 10, n);
        }

        /// <summary>
        /// Combines Left with the operand that follows, recursing while more terms come first, then
        /// applies the binary operator that closes the pair or joins the two with a comma.
        /// </summary>
        private static PartialExpr Pair(PartialExpr Left)
        {
            PartialExpr R = Term();
            while (IsTerm() || R.ParCount > 0)
            {
                if (R.ParCount > 0)
                {
                    if (Left.Expr.Length > 0)
                    {
                        // Arguments are inserted just after '(', so the one pushed last ends up at
                        // the back. For stream a b f(2 args): Pair(b) gives "f(b)", and Pair(a)
                        // then gives "f(a,b)".
                        int i = R.Expr.IndexOf('(') + 1;
                        if (R.Expr[i] != ')')Left.Expr += ",";
                        R.Expr = R.Expr.Insert(i,Left.Expr);
                    }
                    R.ParCount--;
                    return R;
                }
                R = Pair(R);
            }

            PartialExpr B = GetBinaryOp();
            if (B.Rank >= 0)
            {
                // Only an operand that binds more loosely than the operator gets parentheses:
                // "a+b" (rank 2) under '*' (rank 3) becomes "(a+b)*c".
                if (Left.Rank < B.Rank)
                {
                    Left.Expr = "(" + Left.Expr + ")";
                }
                if (R.Rank < B.Rank)
                {
                    R.Expr = "(" + R.Expr + ")";
                }
                B.Expr = Left.Expr + B.Expr + R.Expr;
            }
            else
            {
                // With no operator after the operand, the parts form an argument list for a
                // statement command, and empty parts are dropped.
                B.Expr = Left.Expr;
                if (R.Expr != "")B.Expr += "," + R.Expr;
            }
            return B;
        }

        private static string Expression()
        {
            // Keeps folding following terms into the left result until the byte is no longer a
            // term, which leaves cC on the opcode that consumes the value.
            PartialExpr Ex = Term();
            while (IsTerm())
            {
                Ex = Pair(Ex);
            }

            return Ex.Expr;
        }

        private static string Indentation()
        {
            // Three spaces per nesting level.
            return string.Concat(Enumerable.Repeat(" ", 3 * Indent));
        }

        /// <summary>
        /// Returns the text for statements up to the end of code or up to a closing opcode, which
        /// is how block bodies end their recursion.
        /// </summary>
        public static string Decompile1()
        {
            string S = "";
            while (cC < nC)
            {
                if (Code[cC] >= 240)
                {
                    // Marker bytes are 240 or above; the low 4 bits and the next byte form the
                    // line number, so 0xF1 0x05 gives 261.
                    int Ln = ((Code[cC++] & 15) << 8) + Code[cC++];
                    while (cS < Ln)
                    {
                        S += "\r\n";
                        cS++;
                    }
                    continue;
                }

                string s = "";
                // The value a statement uses is decoded before the statement's own opcode.
                if (IsTerm())
                {
                    s = Expression();
                }

                switch ((Compiler.IMC)Code[cC++])
                {
                    case Compiler.IMC.PopVar:
                    case Compiler.IMC.PopAxVar:
                    case Compiler.IMC.PopInt16:
                    case Compiler.IMC.PopAxInt16:
                    case Compiler.IMC.PopFlag:
                    case Compiler.IMC.PopAxFlag:
                    case Compiler.IMC.PopIo:
                    case Compiler.IMC.PopAna:
                        {
                            s = Indentation() + Compiler.varNames[Code[cC++]] + " = " + s;
                            break;
                        }
                    case Compiler.IMC.PopUserVar:
                        {
                            s = Indentation() + "V" + Code[cC++].ToString() + " = " + s;
                            break;
                        }
                    case Compiler.IMC.PopExtVar:
                        {
                            ushort ID = (ushort)((Code[cC++] << 8) | Code[cC++]);
                            int k = Compiler.RunTimeVarsIds.IndexOf(ID);
                            s = Indentation() + Compiler.RunTimeVarNames[k] + " = " + s;
                            break;
                        }
                    case Compiler.IMC.SetVar:
                    case Compiler.IMC.SetAxVar:
                    case Compiler.IMC.SetInt16:
                    case Compiler.IMC.SetAxInt16:
                    case Compiler.IMC.SetFlag:
                    case Compiler.IMC.SetAxFlag:
                        {
                            s = Indentation() + "set " + Compiler.varNames[Code[cC++]] + " = " + s;
                            break;
                        }
                    case Compiler.IMC.SetExtVar:
                        {
                            ushort ID = (ushort)((Code[cC++] << 8) | Code[cC++]);
                            int k = Compiler.RunTimeVarsIds.IndexOf(ID);
                            s = Indentation() + "set " + Compiler.RunTimeVarNames[k] + " = " + s;
                            break;
                        }
                    case Compiler.IMC.CallSystem:
                        {
                            // Prints the command name followed by the comma list built from the
                            // preceding terms, then skips the two bytes that follow the index.
                            s = Indentation() + Compiler.Commands[Code[cC++]] + " " + s;
                            cC += 2;
                            break;
                        }
                    case Compiler.IMC.If:
                        {
                            s = Indentation() + "if " + s + "\r\n";
                            // Passes one byte after If, and counts the "if" header line in cS
                            // before the body is read.
                            cC++;
                            Indent++;
                            cS++;
                            s += Decompile1();
                            Indent--;
                            // After the body returns, the byte two places back is compared with
                            // 109; on a match a second body is read as the else branch.
                            if (Code[cC - 2] == 109)
                            {
                                s += Indentation() + "else\r\n";
                                Indent++;
                                cS++;
                                s += Decompile1();
                                Indent--;
                            }
                            s += Indentation() + "end";
                            break;
                        }
                    case Compiler.IMC.For:
                        {
                            // The byte after For names the user variable used as the loop counter.
                            s = Indentation() + "for V" + Code[cC++].ToString() + " = " + s + " to ";

                            s += Expression();
                            cC += 2;

                            Indent++;
                            cS++;
                            string fr = Decompile1();
                            // The body is closed by ForStep, which returns the step expression
                            // after the last line break, so everything after the last '\n' is the
                            // step. If there is no line break, n is 0 and the whole text is the
                            // step.
                            int n = fr.LastIndexOf('\n') + 1;
                            s += " step " + fr.Substring(n) + "\r\n";
                            s += fr.Substring(0, n);
                            Indent--;

                            s += Indentation() + "end";
                            break;
                        }
                    case Compiler.IMC.While:
                        {
                            s = Indentation() + "while " + s + "\r\n";
                            cC++;

                            Indent++;
                            cS++;
                            s += Decompile1();
                            Indent--;

                            s += Indentation() + "end";
                            break;
                        }
                    case Compiler.IMC.ForStep:
                        {
                            // Closing opcodes return the pending expression text without a line
                            // break, so the caller can use it or place "end" after it.
                            cC += 3;
                            return S + s;
                        }
                    case Compiler.IMC.IfElse:
                        {
                            cC++;
                            return S + s;
                        }
                    case Compiler.IMC.IfEnd:
                        {
                            return S + s;
                        }
                    case Compiler.IMC.WhileEnd:
                        {
                            cC++;
                            return S + s;
                        }
                }

                // Statements that matched no case still add their expression text as a line.
                S += s + "\r\n";
                cS++;
            }

            return S;
        }

        public static string Decompile(byte[] aCode, int Id)
        {
            if (aCode == null) return null;

            Code = aCode;
            // Header fields are 16-bit values at offsets 4 (code start), 6 (code length), 8 and 12
            // (constant table offset).
            cC = BitConverter.ToInt16(Code, 4);
            nC = cC + BitConverter.ToInt16(Code, 6);
            Jumps = BitConverter.ToInt16(Code, 8);
            Const = BitConverter.ToInt16(Code, 12);
            Indent = 0;
            cS = 1;

            string S = Decompile1();

            // Output file named by Id in the application's base directory; an existing file with
            // that name is overwritten.
            string path = AppDomain.CurrentDomain.BaseDirectory + "Decompile" + Id.ToString() + ".dcp";
            using (SW = new StreamWriter(path))
            {
                SW.Write(S);
            }

            return S;
        }
    }
}
