// Stand-in (see README) for the Be.Windows.Forms hex editor control, an outside library that no
// package registry here serves: a text box that shows its bytes as hex pairs and takes typed
// hex pairs back into them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Be.Windows.Forms
{
    public class DynamicByteProvider
    {
        public List<byte> Bytes;

        public DynamicByteProvider(byte[] data)
        {
            Bytes = new List<byte>(data);
        }
    }

    public class HexBox : TextBox
    {
        DynamicByteProvider byteProvider = new DynamicByteProvider(new byte[0]);

        public HexBox()
        {
            Multiline = true;
        }

        public DynamicByteProvider ByteProvider
        {
            get { return byteProvider; }
            set
            {
                byteProvider = value;
                Text = string.Join(" ", value.Bytes.Select(b => b.ToString("X2")));
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            byte b;
            byteProvider.Bytes.Clear();
            foreach (string pair in Text.Split(new[] { ' ', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries))
                if (byte.TryParse(pair, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                    byteProvider.Bytes.Add(b);
            base.OnTextChanged(e);
        }
    }
}
