// Stand-in for MahApps.Metro 1.x NumericUpDown (not served by any registry here): Value (double?), Minimum, Maximum, step 1.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace MahApps.Metro.Controls
{
    [TemplatePart(Name = "PART_TextBox", Type = typeof(TextBox))]
    [TemplatePart(Name = "PART_Up", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_Down", Type = typeof(ButtonBase))]
    public class NumericUpDown : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double?), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValueCallback));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(double.MinValue, OnRangeChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(double.MaxValue, OnRangeChanged));

        private TextBox textBox;
        private ButtonBase upButton;
        private ButtonBase downButton;

        static NumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(NumericUpDown)));
        }

        public double? Value
        {
            get { return (double?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            if (textBox != null)
            {
                textBox.LostKeyboardFocus -= TextBox_LostKeyboardFocus;
                textBox.KeyDown -= TextBox_KeyDown;
            }
            if (upButton != null)
            {
                upButton.Click -= UpButton_Click;
            }
            if (downButton != null)
            {
                downButton.Click -= DownButton_Click;
            }

            base.OnApplyTemplate();

            textBox = GetTemplateChild("PART_TextBox") as TextBox;
            upButton = GetTemplateChild("PART_Up") as ButtonBase;
            downButton = GetTemplateChild("PART_Down") as ButtonBase;

            if (textBox != null)
            {
                textBox.LostKeyboardFocus += TextBox_LostKeyboardFocus;
                textBox.KeyDown += TextBox_KeyDown;
            }
            if (upButton != null)
            {
                upButton.Click += UpButton_Click;
            }
            if (downButton != null)
            {
                downButton.Click += DownButton_Click;
            }
            ShowValue();
        }

        /// <summary>
        /// This only refreshes the text. MahApps.Metro also raises a ValueChanged event, which this
        /// stub does not have.
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).ShowValue();
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        private static object CoerceValueCallback(DependencyObject d, object baseValue)
        {
            if (baseValue == null)
            {
                return null;
            }
            NumericUpDown control = (NumericUpDown)d;
            double value = (double)baseValue;
            double minimum = control.Minimum;
            double maximum = Math.Max(minimum, control.Maximum);
            return Math.Min(Math.Max(value, minimum), maximum);
        }

        private void ShowValue()
        {
            if (textBox != null)
            {
                double? value = Value;
                textBox.Text = value.HasValue ? value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
            }
        }

        private void CommitText()
        {
            if (textBox == null)
            {
                return;
            }
            string text = textBox.Text.Trim();
            double parsed;
            if (text.Length == 0)
            {
                SetCurrentValue(ValueProperty, null);
            }
            else if (double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out parsed))
            {
                SetCurrentValue(ValueProperty, parsed);
            }
            // Always show the (clamped or unchanged) value, so rejected text does not linger.
            ShowValue();
        }

        /// <summary>
        /// The step here is fixed at 1. MahApps.Metro steps by its Interval property, whose default
        /// is 1. For example, with Maximum 10 and Value 10, Up gives 11, which the coercion clamps
        /// back to 10.
        /// </summary>
        private void Step(double delta)
        {
            CommitText();
            // An empty box steps from 0; the coercion keeps the result in [Minimum, Maximum].
            double current = Value ?? 0.0;
            SetCurrentValue(ValueProperty, current + delta);
            ShowValue();
        }

        private void TextBox_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            CommitText();
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                CommitText();
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                Step(1.0);
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                Step(-1.0);
                e.Handled = true;
            }
        }

        private void UpButton_Click(object sender, RoutedEventArgs e)
        {
            Step(1.0);
        }

        private void DownButton_Click(object sender, RoutedEventArgs e)
        {
            Step(-1.0);
        }
    }
}
