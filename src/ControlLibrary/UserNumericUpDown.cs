using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace EldaNiaControlLibrary
{
    /// <summary>A label (lText) beside a number box.</summary>
    public class UserNumericUpDown : UserControl, ISupportInitialize
    {
        readonly Label label = new Label { AutoSize = true, Dock = DockStyle.Left };
        readonly NumericUpDown number = new NumericUpDown { Dock = DockStyle.Fill };

        public UserNumericUpDown()
        {
            Controls.Add(number);
            Controls.Add(label);
        }

        public string lText
        {
            get => label.Text;
            set => label.Text = value;
        }

        public decimal Value
        {
            get => number.Value;
            set => number.Value = value;
        }

        /// <summary>
        /// Sets the range, the decimals and the value before it attaches the handler, so no
        /// handler runs while the box is first filled.
        /// </summary>
        public void SetDefault(decimal min, decimal max, decimal value, EventHandler valueChanged, int decimals)
        {
            number.Minimum = min;
            number.Maximum = max;
            number.DecimalPlaces = decimals;
            number.Value = value;
            number.ValueChanged += valueChanged;
        }

        public void BeginInit() => number.BeginInit();

        public void EndInit() => number.EndInit();
    }
}
