using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WComp.Util;
using System.Web;
using WComp.Beans;

namespace GenEntree
{
    /// <summary>
    /// Sink bean: turns a serialized string back into events and sends them one by one or as a
    /// list.
    /// </summary>
    [BeanAttribute(Category = "TP_MUC")]
    public class GenOutput
    {
            
        // creation d'un objet grammaire 
        GrammaireA gramA = new GrammaireA();

        //variable
        int x;

        //propriété X
        public int valX
        {
            get { return x; }
            set { 
                x = value; }
          }

        //set_input (string s) ;
        //retourne une liste à partir du string-input

        private List<MyEvent> set_input(string s)
        {
            List<MyEvent> listEVT = new List<MyEvent>(255);

            // Null or empty input gives an empty list, so the policies below send nothing, or an
            // empty list.
            if ((s != null) & (s != ""))
            {
                //déserialisation
                listEVT = gramA.deserialize(s);
                Logger.Info("set_input: " + s);
                foreach (MyEvent co in listEVT)
                {
                    Logger.Info("set_input_List: "+co.nameEvt + " " + co.valPresenceEvt + " " + co.evTypeValue + " " + co.evtValeur + ";");
                }
                
            }
            
            return listEVT;
        }

        //polEnvoi1(string s) ;
        //interprete S et envoie un à un tous les évènements de la liste

        public void polEnvoi1(string s)
        {
            List<MyEvent> pevt = set_input(s);
            
                for (int i = 0; i < pevt.Count; i++)
                {
                    MyEvent monEvt = pevt[i];
                    
                    Logger.Info("PolEnvoi1_Evt:" + monEvt.nameEvt + " " + monEvt.valPresenceEvt + " " + monEvt.evTypeValue + " " + monEvt.evtValeur + ";");
                    FireEvent_sendEvt(monEvt);
                }
            
        }
        
        /// <summary>
        /// Sends the whole parsed list in one SendEventList call.
        /// </summary>
        public void polEnvoi2 (string s)
        {
            List<MyEvent> pevt = set_input(s);
            
            
            foreach (MyEvent co in pevt)
            {
                Logger.Info("PolEnvoi2_List: " + co.nameEvt + " " + co.valPresenceEvt + " " + co.evTypeValue + " " + co.evtValeur + ";");
            }

            

            // Raised even when the list is empty.
            FiresendEventList(pevt);
        }

       

      #region Evenements
       
        
        /**
         * Event handlers
         */

        public delegate void EventValueEventHandler(MyEvent evt);
        public delegate void ListValueEventHandler (List<MyEvent> listEvt);
        
        //Déclaration de l'évènement à envoyer 
        //a list of Events
        public event ListValueEventHandler SendEventList;

        //Fonction pour préparer l'envoi de l'évènement 
        //Fonction Envoi d'une liste d'évènements 
        private void FiresendEventList (List<MyEvent> listEvt)
        {
            if( SendEventList != null )
            {
                SendEventList( listEvt );
            }
        }

        public event EventValueEventHandler sendEvt;
        
        //Fonction pour préparer l'envoi de l'évènement 
        //Fonction Envoi d'un seul évènement 
        //a single Event
        private void FireEvent_sendEvt(MyEvent evt)
        {
            if( sendEvt != null )
            {
                sendEvt( evt );
            }
        }
       
        #endregion       

    }
}
