using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WComp.Util;
using System.Web;
using WComp.Beans;

namespace GenEntree
{
    /// <summary>
    /// Source bean: the properties fill one MyEvent, which is sent through sendEvt.
    /// </summary>
    [BeanAttribute(Category = "TP_MUC")]
    public class Events
    {
        string name;

        public string nameEvt
        {
            get { return name; }
            set { name = value; }
        }
		
        /// <summary>
        /// MyArray is exposed as a property; nothing else in this class reads it.
        /// </summary>
        private int [] myArray = {1,3,5,7,9};

        public int [] MyArray
        {
            get
            {
                return myArray;
            }

            set
            {
                myArray = value;
            }
        }

        #region Variables

        string presenceValue; //occurence de l'évènement 
        string typeValue; //type de la valeur de l'événement 
        string valeur;    //valeur de l'événement
        string elapsedTime; //tems écoulé depuis la dernière occurrence de l'évènement
        
        //Definition d'une liste de type MyEvent pour envoyer une liste directement 
        List<MyEvent> listEVT = new List<MyEvent>(255);
        
        #endregion

        public Events()
        {
        }

        #region Properties

        //Proprieté Presence de l'évènement 
        public string presenceEvt
        {
            get { return presenceValue; }
            set
            {
                // Assigns only when the value differs; the result is the same either way.
                if (value != presenceValue)
                {
                    presenceValue = value;
                }
            }
        }

        //Proprieté Type de la valeur de l'évènement
        public string evTypeValue
        {
            get { return typeValue; }
            set
            {
                typeValue = value;
            }
        }

        //Proprieté Valeur de l'évènement
        public string evtValeur
        {
            get { return valeur; }
            set
            {
                valeur = value;
            }
        }

        //Proprieté tems écoulé depuis la dernière occurrence
        public string evtElapsedTime
        {
            get { return elapsedTime; }
            set { elapsedTime = value; }
        }

        #endregion

        /// <summary>
        /// Methode pour envoyer un seul évènement
        /// </summary>
        public void sendEvts()
        {
            // Reads the current property values, so they must be set before this call.
            MyEvent EVT = new MyEvent(nameEvt, presenceEvt, evTypeValue, evtValeur, evtElapsedTime);

            FireEvent_sendEvt(EVT);
        }

        /// <summary>
        /// ' méthode pour créer et la pour envoyer un couche d'événements 
        /// </summary> 
        public void createEVT()
        {
            // Same as sendEvts, but logs the event at warning level first.
            MyEvent EVT = new MyEvent(nameEvt, presenceEvt, evTypeValue, evtValeur, evtElapsedTime);

            Logger.Warn("CreateEVT:");
            Logger.Warn("Event_Created " +
               EVT.nameEvt + " " +
               EVT.valPresenceEvt + " " +
               EVT.evTypeValue + " " +
               EVT.evtValeur + " " +
               EVT.evtElapsedTime + ";");
            FireEvent_sendEvt(EVT);
        }

        #region Evenements

        /**
         * Event handlers
         */
        public delegate void EventValueEventHandler(MyEvent evt);

        //Déclaration de l'évènement à envoyer 
        //a single Event
        public event EventValueEventHandler sendEvt;
        
        //Fonction pour préparer l'envoi de l'évènement 
        //Fonction Envoi d'un seul évènement 
        //a single Event
        private void FireEvent_sendEvt(MyEvent evt)
        {
            if (sendEvt != null)
            {
                sendEvt(evt);
            }
        }
       
        
        #endregion
    }
}
