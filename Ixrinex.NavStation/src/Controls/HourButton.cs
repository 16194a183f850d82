/*
 * Shows a small colored tile labeled with an hour offset, drawn as the PictureBox image. Setting
 * Stream resizes the tile and redraws it, and setting IsCurrent redraws it. DrawImage reads
 * _stream, so Stream must be assigned before IsCurrent.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ixrinex.NavStation.Controls
{
    public class HourButton : System.Windows.Forms.PictureBox
    {
        private Stream _stream;
        private bool _isCurrent;


        public HourButton()
        {

        }

        public Stream Stream
        {
            get {return _stream;}
            set
            {
                _stream = value;
                // Hour zero gets a wider 21-pixel tile to fit the "HW" label, and other hours get
                // 13 pixels; the size is set first because DrawImage builds its bitmap from
                // base.Size.
                if (_stream.Hour == 0) 
                    base.Size = new Size(21, 15);
                else
                    base.Size = new Size(13, 15);
                DrawImage();
            }
        }

        public bool IsCurrent
        {
            get {return _isCurrent;}
            set
            {
                _isCurrent = value;
                DrawImage();
            }
        }

        private void DrawImage()
        {
            Color myColor;
            // Current takes priority over an Id of -1 (red), and everything else is green.
            if (_isCurrent)
                myColor = Color.Orange;
            else if (_stream.Id == -1)
                myColor = Color.Red;
            else
                myColor = Color.Green;
            string myText = "HW";
            int myTextLeft = 3;
            // Hour 3 gives "+3" drawn at x 1, Hour -2 gives "-2" at x 2, and zero keeps "HW" at x
            // 3.
            if (_stream.Hour > 0) 
            {
                myText = "+" + _stream.Hour.ToString();
                myTextLeft = 1;
            }
            else if (_stream.Hour < 0) 
            {
                myText = _stream.Hour.ToString();
                myTextLeft = 2;
            }
            Bitmap myBitmap = new Bitmap(base.Size.Width, base.Size.Height);
            Graphics myGraphics = Graphics.FromImage(myBitmap);
            myGraphics.FillRectangle(new SolidBrush(myColor), 0, 0, base.Size.Width, base.Size.Height);
            myGraphics.DrawString(myText, new Font("Microsoft Sans Serif", 7, System.Drawing.FontStyle.Regular), new SolidBrush(Color.Black), myTextLeft, 2);
            base.Image = myBitmap;
        }
    }
}
