/*
 * Holds one bar's label, decimal value and color, all set by the constructor and left as public
 * mutable fields.
 */
using System.Drawing;
using System.Drawing.Imaging;


namespace Sample {
    public struct BarData {
        public string Label;
        public decimal Value;
        public Color Color;

        public BarData(string label, decimal value, Color color) {
            this.Label = label;
            this.Value = value;
            this.Color = color;
        }
    }
}
