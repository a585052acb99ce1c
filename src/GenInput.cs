/*
 * Feeds incoming MyEvent objects through one shared CircularBuffer and turns what it holds into a
 * serialized string for the sendData event. addEvent stores a non-null event and logs the buffer's
 * content. polMoyenne stores the event, first making room if the buffer is full, then averages the
 * float values of buffered events with the same name and sends that name with the average.
 * polOccurence stores nothing; it looks for a second buffered event with the incoming name, then
 * sends and removes every event before it. GrammaireA.serialize builds the text in both policies.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WComp.Util;
using WComp.Beans;

namespace GenEntree
{
    [BeanAttribute(Category = "TP_MUC")]
    public class GenInput
    {

        /// <summary>
        /// Size 255 gives room for 254 events; all three event-handling methods share this one
        /// buffer.
        /// </summary>
        CircularBuffer bufferEvent = new CircularBuffer(255);

        //creation d'un objet grammaire 
        GrammaireA gramA = new GrammaireA();

        #region Variables

        bool evtPresence; //occurence de l'évènement 

        #endregion

        public bool PresenceValue
        {
            get { return evtPresence; }
            set
            {
                evtPresence = value;
            }
        }

        /// <summary>
        /// Returns the event as given and records in evtPresence whether it was non-null.
        /// </summary>
        private MyEvent preEvent(MyEvent evt)
        {
            if (evt == null)
            {
                evtPresence = false;
                return null;
            }

            else
            {

                evtPresence = true;

                return evt;          
            }
        }

        public CircularBuffer addEvent ( MyEvent evt)
        {
            // A null event is not stored, so the loop below only reads real events.
            if (evt == null) return bufferEvent;
            else bufferEvent.Enqueue(evt);

            // Logs every held event, not only the new one, on each add.
            foreach (MyEvent co in bufferEvent.evtbuffer)
            {
                Logger.Error("EventAdded: "+co.nameEvt + " "+ co.valPresenceEvt + " " +co.evTypeValue +" " + co.evtValeur + ";");
            }
            return bufferEvent;
        }

        public void polMoyenne(MyEvent evt)
        {
            if (evt == null) return;
            // Once the shared buffer is full, its oldest event leaves it to make room.
            if (bufferEvent.IsFull()) bufferEvent.Dequeue(bufferEvent.evtbuffer[0]);
            addEvent(evt);
                        
            List<MyEvent> listEVT = new List<MyEvent>();
            float somme = 0;
            float valeurFloat=0;
            string moyenne="";
            string valformat;
            int nb = 0;

            for (int i = 0; i <bufferEvent.evtbufferLength; i++)
            {
                if (bufferEvent.evtbuffer[i].nameEvt == evt.nameEvt)
                {
                    // The type test is on the incoming event, so a non-float event is never
                    // averaged. A same-name buffered event whose own type is not "float" still
                    // counts toward nb, adding the value 0 from convertFloatValEvt.
                    if (evt.evTypeValue == "float")
                    {
                        valeurFloat = convertFloatValEvt(bufferEvent.evtbuffer[i]);
                        somme += valeurFloat;
                        nb ++;
                    }                       

                }
            }
                // With no float match there is no average to send; e.g. values 2 and 4 give "3".
                if (nb == 0) return;
                // The average is formatted with the current culture.
                moyenne = (somme / nb).ToString();
                // The two-argument constructor leaves presence and type null, which serialize
                // writes as empty; e.g. name "t" with average "3" gives "t,,,3;".
                MyEvent newEvt = new MyEvent(evt.nameEvt, moyenne);

                listEVT.Add(newEvt);

            //serialisation
                valformat = gramA.serialize(listEVT);
               
                FireEvent_sendData(valformat);    
        }
        
        /// <summary>
        /// réalise une politique: à la deuxième occurrence de l'évènement, envoie les évènements qui la précèdent et les retire du buffer
        /// </summary>
        /// <param name="evt"> événements de type: name, presence et val</param>
        public void polOccurence(MyEvent evt)
        {
            List<MyEvent> listEVT = new List<MyEvent>(255);
            int nb = 0; //nb occurence de chaque evenement
            string valformat="";

            for (int i = 0; i < bufferEvent.evtbufferLength; i++)
            {
                if (evt.nameEvt == bufferEvent.evtbuffer[i].nameEvt)
                {
                   
                    nb++;

                    // Only the second match copies events. E.g. for buffer a, b, a, c and name a,
                    // it collects a and b at i 2; a third a would add nothing more.
                    if (nb==2)
                    {
                        for (int j = 0; j < i; j++ )
                        {
                            MyEvent e= bufferEvent.evtbuffer[j];
                            listEVT.Add(e);
                        }

                    }

                }
                
            }
            foreach (MyEvent c in listEVT)
            {
                // Each collected event is removed by reference through Dequeue, leaving a, c in
                // the example above.
                bufferEvent.Dequeue(c);
            }
            
            foreach (MyEvent c in bufferEvent.evtbuffer)
            {
                Logger.Info("buffer: "+c.nameEvt + " " + c.valPresenceEvt + " " + c.evTypeValue + " " + c.evtValeur + ";");
            }            

          valformat = gramA.serialize(listEVT);
         // With fewer than two matches the list is empty, serialize returns "" and nothing is
         // sent.
         if ((valformat != null) & (valformat != ""))
          {
              Logger.Info("PolOccurence: "+ valformat);
              FireEvent_sendData(valformat);
          }
            
        }

        //Conversion de la valeur en fonction de son type
        public int convertIntValEvt(MyEvent evt)
        {
            int valeurInt=0;

              
              // Each converter parses only when evTypeValue names its type exactly; otherwise it
              // returns 0. A matching type with unparsable text throws FormatException.
              if (evt.evTypeValue == "int") valeurInt = Convert.ToInt32(evt.evtValeur);
              return valeurInt;
        }

        public float convertFloatValEvt(MyEvent evt)
        {
            float valeurFloat = 0;


            if (evt.evTypeValue == "float") valeurFloat = Convert.ToSingle(evt.evtValeur);
            return valeurFloat;
        }

        public short convertShortValEvt(MyEvent evt)
        {
            short valeurShort = 0;


            if (evt.evTypeValue == "short") valeurShort= Convert.ToInt16(evt.evtValeur);
            return valeurShort;
        }

        public long convertLongValEvt(MyEvent evt)
        {
            long valeurLong = 0;


            if (evt.evTypeValue == "long") valeurLong = Convert.ToInt64(evt.evtValeur);
            return valeurLong;
        }

        public decimal convertDecimalValEvt(MyEvent evt)
        {
            decimal valeurDecimal = 0;


            if (evt.evTypeValue == "decimal") valeurDecimal = Convert.ToDecimal(evt.evtValeur);
            return valeurDecimal;
        }

        public double convertDoubleValEvt(MyEvent evt)
        {
            double valeurDouble = 0;


            if (evt.evTypeValue == "double") valeurDouble = Convert.ToDouble(evt.evtValeur);
            return valeurDouble;
        }

        public delegate void EventValueEventHandler(string format);

        //Déclaration de l'évènement à envoyer 
        //a liste d'Event
        public event EventValueEventHandler sendData;
        
        //Fonction pour préparer l'envoi de l'évènement 
        //Fonction Envoi d'une liste d'évènement
        private void FireEvent_sendData(string format)
        {
            // Subscribers receive the serialized string synchronously; with none attached it is
            // dropped.
            if (sendData != null)
            {
                sendData(format);
            }
        }
    }
}
