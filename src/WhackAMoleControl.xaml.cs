/*
 * Runs a timed sequence: every two seconds the next mole named in the order string is animated,
 * and the player may click one mole per slot. setOptions must supply the order before the first
 * tick, because the tick reads it. A click appends that mole's number, and a slot left without a
 * click is padded with 'X' at the next tick. Once every slot has passed, the timer stops and the
 * collected string is reported as the answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using System.Windows.Threading;

namespace SilverlightApplication6
{
    public partial class WhackAMoleControl : DA_Control
    {

        // DispatcherTimer setup
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        //order of moles (numbers) we will be showing
        private String order;
        //the players answers
        private String Responses = "";
        //number of moles shown
        private int current = 0;
        //is the player able to input yet?
        private bool inputEnabled = false;

        public WhackAMoleControl()
        {
            InitializeComponent();
            this.dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // The first mole appears two seconds after construction, and a new one appears every
            // two seconds after that.
            this.dispatcherTimer.Interval = new TimeSpan(0, 0, 2);
            this.dispatcherTimer.Start();
        }
        /// <summary>
        /// Input is re-armed after each mole appears, which allows one click per two-second slot.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            showNextMole();
            inputEnabled = true;
        }

        private void showNextMole()
        {
            //if the player did not answer, record a blank
            if (Responses.Length < current)
                Responses += "X";

            //show next mole
            if (current > order.Length - 1)
            {
                // By now Responses has exactly one character per slot, e.g. order '314' with
                // clicks on 3, none, then 4 reports '3X4'.
                dispatcherTimer.Stop();
                dispatcherTimer = null;
                OnQuestionAnswered(this, new QuestionResponseArgs(Responses));
            }
            else
            {
                // Each character picks a mole from '1' to '7'; any other character shows no mole
                // but still takes a slot.
                switch (order.Substring(current, 1))
                {
                    case "1":
                        Mole1.beginAnimation();
                        break;
                    case "2":
                        Mole2.beginAnimation();
                        break;
                    case "3":
                        Mole3.beginAnimation();
                        break;
                    case "4":
                        Mole4.beginAnimation();
                        break;
                    case "5":
                        Mole5.beginAnimation();
                        break;
                    case "6":
                        Mole6.beginAnimation();
                        break;
                    case "7":
                        Mole7.beginAnimation();
                        break;
                }
                // current counts the slots shown so far, and the padding check at the top compares
                // it with Responses.Length.
                current++;
            }
        }

        public override void setOptions(IEnumerable<XElement> args)
        {
            for (int i = 0; i < args.Count(); i++)
            {
                switch (args.ElementAt(i).Name.ToString())
                {
                    case "answer":
                        //<answer>1234567</answer>
                        order = args.ElementAt(i).Value;
                        break;
                }
            }
        }

        /// <summary>
        /// Any mole accepts the click, whichever one is showing; its number is recorded and input
        /// closes until the next tick.
        /// </summary>
        private void Mole1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "1";
            }
        }

        private void Mole2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "2";
            }
        }

        private void Mole3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "3";
            }
        }

        private void Mole4_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "4";
            }
        }

        private void Mole5_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "5";
            }
        }

        private void Mole6_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "6";
            }
        }

        private void Mole7_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (inputEnabled)
            {
                inputEnabled = false;
                Responses += "7";
            }
        }
    }
}
