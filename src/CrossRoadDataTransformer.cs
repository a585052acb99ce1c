/*
 * Holds six traffic-light booleans (green, red and yellow for the NS and EW directions) and
 * republishes each one through its own event. A value arrives in one of two ways: a property
 * setter stores it, or a send...Val method reads it from a MyEvent whose name matches a fixed
 * string. Either way, the matching Fire method is then called with the stored value. It invokes
 * the event's subscribers synchronously if any are attached.
 */
using System;
using System.Runtime.CompilerServices;
using WComp.Util;
using WComp.Beans;

namespace GenEntree
{
    /// <summary>
    /// The bean attribute lists this class under the TP_MUC category.
    /// </summary>
    [BeanAttribute(Category = "TP_MUC")]
    public class CrossRoadDataTransformer
    {
        
         /// <summary>
         /// All six start false, so firing before any value is set sends false.
         /// </summary>
         bool greenNS;
         bool greenEW;
         bool redNS;
         bool redEW;
         bool yellowNS;
         bool yellowEW;
       
        public bool GreenNS
        {
            get { return greenNS; }
            set
            {
                greenNS = value;
                // The event fires on every set, even when the value is unchanged.
                FireSendGreenNS(greenNS);
            }
        }


        public bool GreenEW
        {
            get { return greenEW; }
            set
            {
                greenEW = value;
                // Only the three EW setters log the new value before firing.
                Logger.Info("ValgreenEW:" + greenEW + ";");
                FireSendGreenEW(greenEW);
            }
        }


        public bool RedNS
        {
            get { return redNS; }
            set
            {
                redNS = value;
                FireSendRedNS(redNS);
            }
        }


        public bool RedEW
        {
            get { return redEW; }
            set
            {
                redEW = value;
                Logger.Info("ValredEW:" + redEW + ";");
                FireSendRedEW(redEW);
            }
        }


        public bool YellowNS
        {
            get { return yellowNS; }
            set
            {
                yellowNS = value;
                FireSendYellowNS(yellowNS);
            }
        }


        public bool YellowEW
        {
            get { return yellowEW; }
            set
            {
                yellowEW = value;
                Logger.Info("ValyellowEW:" + yellowEW + ";");
                FireSendYellowEW(yellowEW);
            }
        }

        public void sendGreenNSVal(MyEvent evt)
        {
            // A MyEvent with another name leaves greenNS as it was but still fires, resending the
            // old value. Convert.ToBoolean gives false for a null string, accepts "True" or
            // "false" in any letter case, and throws FormatException on other text.
            if (evt.nameEvt == "greenNSC") greenNS = Convert.ToBoolean(evt.evtValeur);
            FireSendGreenNS(greenNS);
        }

        public void sendGreenEWVal(MyEvent evt)
        {
            // Same rule as sendGreenNSVal, matching only the name "greenEWC".
            if (evt.nameEvt == "greenEWC") greenEW = Convert.ToBoolean(evt.evtValeur);

            FireSendGreenEW(greenEW);
        }

        public void sendRedNSVal(MyEvent evt)
        {
            if (evt.nameEvt == "redNSC") redNS = Convert.ToBoolean(evt.evtValeur);

            FireSendRedNS(redNS);
        }

        public void sendRedEWVal(MyEvent evt)
        {
            if (evt.nameEvt == "redEWC") redEW = Convert.ToBoolean(evt.evtValeur);
            
            FireSendRedEW(redEW);
        }

        public void sendYellowNSVal(MyEvent evt)
        {
            if (evt.nameEvt == "yellowNSC") yellowNS = Convert.ToBoolean(evt.evtValeur);
            FireSendYellowNS(yellowNS);
        }

        public void sendYellowEWVal(MyEvent evt)
        {
            if (evt.nameEvt == "yellowEWC") yellowEW = Convert.ToBoolean(evt.evtValeur);
           
            FireSendYellowEW(yellowEW);
        }

        #region events

        /**
        * Events
        */  
        public event boolValueEventHandler greenNS_E;

        /// <summary>
        /// Each event carries one light's new state to handlers of type boolValueEventHandler.
        /// </summary>
        public event boolValueEventHandler greenEW_E;

        public event boolValueEventHandler redNS_E;

        public event boolValueEventHandler redEW_E;

        public event boolValueEventHandler yellowNS_E;

        public event boolValueEventHandler yellowEW_E;

        /**
         * Event handlers
         */

        public delegate void boolValueEventHandler(bool val);

        /**
         * Firing this event will inform any components that are connected to event
         * of the new signal value.
         */
        private void FireSendGreenNS( bool i )
        {
            // Without subscribers the value is dropped; the null check avoids a
            // NullReferenceException from invoking an event with no handlers.
            if( greenNS_E != null )
            {
                greenNS_E( i );
            }
        }

        private void FireSendGreenEW(bool i)
        {
            if (greenEW_E != null)
            {
                greenEW_E(i);
            }
        }

        private void FireSendRedNS(bool i)
        {
            if (redNS_E != null)
            {
                redNS_E(i);
            }
        }

        private void FireSendRedEW(bool i)
        {
            if (redEW_E != null)
            {
                redEW_E(i);
            }
        }

        private void FireSendYellowNS(bool i)
        {
            if (yellowNS_E != null)
            {
                yellowNS_E(i);
            }
        }

        private void FireSendYellowEW(bool i)
        {
            if (yellowEW_E != null)
            {
                yellowEW_E(i);
            }
        }

        #endregion

    }
}
