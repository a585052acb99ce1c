/*
 * Builds the event pipeline by hand: Events feeds GenInput, GenInput's text goes to GenOutput, and
 * GenOutput's events drive the CrossRoadDataTransformer signals. Each input line becomes one
 * Events send, and every stage's output is also echoed to the console.
 */
using System;
using GenEntree;

namespace Example
{
    /// <summary>
    /// Does the WComp container's part: creates the beans, links each event to its methods, and
    /// feeds the Events bean one line "name,presence,type,value" of standard input at a time.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Events events = new Events();
            GenInput input = new GenInput();
            GenOutput output = new GenOutput();
            CrossRoadDataTransformer crossRoad = new CrossRoadDataTransformer();

            // With "moyenne" the averaging policy runs alone; otherwise each event is first stored
            // with addEvent and then checked by polOccurence, since multicast handlers run in the
            // order they were added.
            if (args.Length > 0 && args[0] == "moyenne")
            {
                events.sendEvt += input.polMoyenne;
            }
            else
            {
                events.sendEvt += evt => input.addEvent(evt);
                events.sendEvt += input.polOccurence;
            }

            // GenInput text reaches both output policies, one sending events one by one and the
            // other as a list.
            input.sendData += text => Console.WriteLine("sendData: " + text);
            input.sendData += output.polEnvoi1;
            input.sendData += output.polEnvoi2;

            output.sendEvt += evt => Console.WriteLine("sendEvt: " + evt.nameEvt + " " + evt.valPresenceEvt + " " + evt.evTypeValue + " " + evt.evtValeur);
            // Every event reaches all six handlers whatever its name; the tests show a handler
            // with another name resends its stored value.
            output.sendEvt += crossRoad.sendGreenNSVal;
            output.sendEvt += crossRoad.sendGreenEWVal;
            output.sendEvt += crossRoad.sendRedNSVal;
            output.sendEvt += crossRoad.sendRedEWVal;
            output.sendEvt += crossRoad.sendYellowNSVal;
            output.sendEvt += crossRoad.sendYellowEWVal;
            output.SendEventList += list => Console.WriteLine("SendEventList: " + list.Count);

            crossRoad.greenNS_E += val => Console.WriteLine("greenNS_E: " + val);
            crossRoad.greenEW_E += val => Console.WriteLine("greenEW_E: " + val);
            crossRoad.redNS_E += val => Console.WriteLine("redNS_E: " + val);
            crossRoad.redEW_E += val => Console.WriteLine("redEW_E: " + val);
            crossRoad.yellowNS_E += val => Console.WriteLine("yellowNS_E: " + val);
            crossRoad.yellowEW_E += val => Console.WriteLine("yellowEW_E: " + val);

            string line;
            // ReadLine gives null at end of input, which ends the loop.
            while ((line = Console.ReadLine()) != null)
            {
                // A line with fewer than four fields throws IndexOutOfRangeException here and ends
                // the program; extra fields are ignored.
                string[] fields = line.Split(',');
                events.nameEvt = fields[0];
                events.presenceEvt = fields[1];
                events.evTypeValue = fields[2];
                events.evtValeur = fields[3];
                events.sendEvts();
            }
        }
    }
}
