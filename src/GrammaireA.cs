using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using WComp.Util;
using System.Web;
using WComp.Beans;

namespace GenEntree
{
    /// <summary>
    /// Text format "name,presence,type,value;" for each event, with ';' ending every event.
    /// </summary>
    public class GrammaireA
    {
        string name;
        string occurence;
        string type;
        string valeur;

        public GrammaireA()
        {

        }

    //serialize(List<MyEvent> evts), permet de convertir une liste d'évènements en un string <format>
    //Exemple: evt: "x",1,"int",4 -> format: "x,1,int,4;"
    //Attention: il faut saisir une valeur pour presence:1.
           
            public string serialize (List<MyEvent> evts)
                {
                    string format ="";
                    for (int i = 0; i < evts.Count; i++)
                    {
                        name = evts[i].nameEvt;
                        occurence = evts[i].valPresenceEvt;
                        type = evts[i].evTypeValue;
                        valeur = evts[i].evtValeur;

                        // E.g. two events give "x,1,int,4;y,1,float,2.5;", and an empty list gives
                        // "".
                        format = format + name + "," + occurence + "," + type + "," +valeur+";";
                    }

                    return format;
                }
  

            //deserialize(string valformat) ;
            // convertit le string <valformat> en une liste d'évènements de type MyEvent
            public List<MyEvent> deserialize(string valformat)
            {
              List<MyEvent> listEVT = new List<MyEvent>(255);

              // The trailing ';' leaves an empty last piece, which the check below skips.
              string[] evts = valformat.Split(';');

              foreach (string evt in evts)
              {
                  // Pieces with fewer than four comma fields throw IndexOutOfRangeException below.
                  if ((evt.Trim() != "") & (evt != "") & (evt != null))
                  {
                      string[] evtsp = evt.Split(',');
                      string name = evtsp[0];
                      string typeValue = evtsp[2];
                      string valeurEvt = evtsp[3];
                      string presenceValue = evtsp[1];
                      // Passed in the order (name, type, value, presence), matching MyEvent's
                      // 4-argument constructor.
                      MyEvent newevt = new MyEvent(name, typeValue, valeurEvt, presenceValue);

                      Logger.Warn("eventDeserialized:" + newevt.nameEvt + " " + newevt.valPresenceEvt + " " + newevt.evTypeValue + " " + newevt.evtValeur + ";");

                      listEVT.Add(newevt);
                  }

              }
              foreach (MyEvent evtDeserialized in listEVT)
              {
                  Logger.Warn("Deserialize: " + evtDeserialized.nameEvt + " " + evtDeserialized.valPresenceEvt + " " + evtDeserialized.evTypeValue + " " + evtDeserialized.evtValeur + ";");
              }
              return listEVT;
            }            
    }  
}
