// Stand-in for the Resco NumericUpDown control (not available here): the WinForms NumericUpDown, keeping the button styles and alignment the designer sets.
namespace Resco.Controls.NumericUpDown
{
    public enum RescoBorderStyle { }

    public enum UpDownAlignment { }

    public class UpDownButton
    {
        public RescoBorderStyle BorderStyle { get; set; }
    }

    public class NumericUpDown : System.Windows.Forms.NumericUpDown
    {
        public UpDownButton MinusButton { get; } = new UpDownButton();
        public UpDownButton PlusButton { get; } = new UpDownButton();
        public new UpDownAlignment UpDownAlign { get; set; }
        // Read as the driver left it: a typed number counts even while the box still has the focus.
        public new decimal Value { get { ValidateEditText(); return base.Value; } set { base.Value = value; } }
    }
}
