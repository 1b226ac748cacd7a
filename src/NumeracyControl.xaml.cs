/*
 * Asks a numeric question whose layout is built from option elements: text fills the question,
 * image adds a picture, and subtype swaps the single answer box for a split layout. In the split
 * layout sub3 holds '/' or ':' between two number parts, and sub4 is appended after them. The
 * Proceed button and the Enter key each build the same answer string and report it. When no text
 * option was given, the grid rows are resized so the image takes the space.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.Text.RegularExpressions;


namespace SilverlightApplication6
{
    public partial class NumeracyControl : DA_Control
    {
        /// <summary>
        /// Becomes true once a subtype element is seen, and chooses the four-part answer instead of
        /// the standard box.
        /// </summary>
        private bool nonStandard = false;

        public NumeracyControl()
        {
            InitializeComponent();
            this.KeyDown += new KeyEventHandler(NumeracyControl_KeyDown);
            this.Proceed.Click += new RoutedEventHandler(Proceed_Click);
            standard.Focus();
        }

        void Proceed_Click(object sender, RoutedEventArgs e)
        {
            String ans;

            // Digits are stripped from sub1 and sub2 only; sub3 and sub4 are used unchanged, e.g.
            // '3', '/', '4' and an empty sub4 give '3/4'.
            if (nonStandard)
            {
                ans = Regex.Replace(sub1.Text, "[^0-9]", "") + sub3.Text + Regex.Replace(sub2.Text, "[^0-9]", "") + sub4.Text;
            }
            else
            {
                ans = Regex.Replace(standard.Text, "[^0-9]", "");
            }

            // Here sender is the Proceed button; on the Enter path it is the control's own KeyDown
            // sender.
            OnQuestionAnswered(sender, new QuestionResponseArgs(ans));
        }

        public override void returnFocus()
        {
            base.returnFocus();
            standard.Focus();
        }

        /// <summary>
        /// Repeats the Proceed answer logic, so any change to the answer format must be made in
        /// both places.
        /// </summary>
        private void NumeracyControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                String ans;

                if (nonStandard)
                {
                    ans = Regex.Replace(sub1.Text, "[^0-9]", "") + sub3.Text + Regex.Replace(sub2.Text, "[^0-9]", "") + sub4.Text;
                }
                else
                {
                    ans = Regex.Replace(standard.Text, "[^0-9]", "");
                }

                OnQuestionAnswered(sender, new QuestionResponseArgs(ans));
            }
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            // Unrecognised element names are ignored; a repeated text replaces the earlier one,
            // while each image element adds another Image.
            for (int i = 0; i < args.Count(); i++)
            {
                //<text>What is this number?</text>
                //<subtype>fraction</subtype>
                //<image>numbers/fraction_half</image>
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "text":
                        Text.Text = args.ElementAt(i).Value;
                        break;

                    case "subtype":
                        standard.Visibility = Visibility.Collapsed;
                        nonStandard = true;
                        sub1.Visibility = Visibility.Visible;
                        sub2.Visibility = Visibility.Visible;
                        sub3.Visibility = Visibility.Visible;
                        sub4.Visibility = Visibility.Visible;

                        // Only the value 'fraction' gives '/'; any other value gives ':' and is
                        // also written into sub4, so it becomes the tail of the answer, e.g.
                        // subtype 'x' with parts 3 and 4 gives '3:4x'.
                        if (args.ElementAt(i).Value == "fraction")
                            sub3.Text = "/";
                        else
                        {
                            sub3.Text = ":";
                            sub4.Text = args.ElementAt(i).Value;
                        }

                        break;

                    case "image":
                        Image im = new Image();
                        // The value is a relative path without extension; '.png' is appended, so
                        // 'numbers/fraction_half' loads 'numbers/fraction_half.png'.
                        im.Source = new BitmapImage(new Uri(args.ElementAt(i).Value + ".png", UriKind.Relative));
                        // Row 1 is the row enlarged to 350 below when there is no question text.
                        im.SetValue(Grid.RowProperty, 1);
                        im.SetValue(UIElement.VisibilityProperty, Visibility.Visible);
                        im.Stretch = Stretch.None;
                        LayoutRoot.Children.Add(im);
                        break;
                }
            }

            // With no text, rows 0 and 3 collapse to zero height, row 1 is set to 350 for the
            // image and row 2 to 55.
            if (Text.Text == "")
            {
                LayoutRoot.RowDefinitions[0].Height = new GridLength(0);
                LayoutRoot.RowDefinitions[1].Height = new GridLength(350);
                LayoutRoot.RowDefinitions[2].Height = new GridLength(55);
                LayoutRoot.RowDefinitions[3].Height = new GridLength(0);
            }
        }
    }
}
