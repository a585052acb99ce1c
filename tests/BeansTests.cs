/*
 * xUnit tests drive each bean directly, subscribing a List's Add to the bean's event so everything
 * it raises is collected and then compared. The Jobs region checks the normal path of each bean.
 * The Rules region checks what happens with no match, a wrong type, bad text, empty input, another
 * event name, and an empty or full buffer.
 */
using System;
using System.Collections.Generic;
using GenEntree;
using Xunit;

namespace GenEntree.Tests
{
    public class BeansTests
    {
        /// <summary>
        /// Every test event has presence "1" and null as its last argument, so only name, type and
        /// value vary.
        /// </summary>
        static MyEvent Evt(string name, string type, string value)
        {
            return new MyEvent(name, "1", type, value, null);
        }

        /// <summary>
        /// Flattens the four text fields so one assertion compares them; elapsed time is left out
        /// and checked on its own.
        /// </summary>
        static string[] Fields(MyEvent evt)
        {
            return new[] { evt.nameEvt, evt.valPresenceEvt, evt.evTypeValue, evt.evtValeur };
        }

        #region Jobs

        [Fact]
        public void Events_sendEvts_and_createEVT_send_the_properties_as_one_event()
        {
            Events events = new Events();
            events.nameEvt = "greenNSC";
            events.presenceEvt = "1";
            events.evTypeValue = "bool";
            events.evtValeur = "True";
            events.evtElapsedTime = "10";
            List<MyEvent> sent = new List<MyEvent>();
            events.sendEvt += sent.Add;

            // Both calls send the same stored properties, so two identical events are expected.
            events.sendEvts();
            events.createEVT();

            Assert.Equal(2, sent.Count);
            foreach (MyEvent evt in sent)
            {
                Assert.Equal(new[] { "greenNSC", "1", "bool", "True" }, Fields(evt));
                Assert.Equal("10", evt.evtElapsedTime);
            }
        }

        [Fact]
        public void GenInput_polMoyenne_sends_the_average_of_the_float_values()
        {
            GenInput input = new GenInput();
            List<string> data = new List<string>();
            input.sendData += data.Add;

            // First float event: the average of 2.5 alone gives "t,,,2.5;" (the name, three
            // commas, then the value).
            input.polMoyenne(Evt("t", "float", "2.5"));
            // A null event sends nothing, so the next average covers only 2.5 and 4.5: 7 / 2 =
            // 3.5.
            input.polMoyenne(null);
            input.polMoyenne(Evt("t", "float", "4.5"));

            Assert.Equal(new[] { "t,,,2.5;", "t,,,3.5;" }, data);

            // The buffer holds 254 events: the 255th and 256th push out 2.5 and 4.5.
            for (int i = 2; i < 256; i++)
            {
                input.polMoyenne(Evt("t", "float", "3.5"));
            }
            // Each float event sends exactly one message: 2 + 254 = 256.
            Assert.Equal(256, data.Count);
            // 2.5 and 4.5 also average to 3.5, so this checks the count and format more than the
            // window itself.
            Assert.Equal("t,,,3.5;", data[255]);
        }

        [Fact]
        public void GenInput_polOccurence_sends_what_precedes_the_second_occurrence()
        {
            GenInput input = new GenInput();
            List<string> data = new List<string>();
            input.sendData += data.Add;
            MyEvent secondA = Evt("a", "int", "6");
            CircularBuffer buffer = input.addEvent(null);

            // addEvent runs before polOccurence for each event, the same order Program uses.
            foreach (MyEvent evt in new[] { Evt("a", "int", "4"), Evt("b", "int", "5"), secondA })
            {
                buffer = input.addEvent(evt);
                input.polOccurence(evt);
            }

            // When the second "a" arrives, the message holds the two events before it, each
            // "name,presence,type,value;".
            Assert.Equal(new[] { "a,1,int,4;b,1,int,5;" }, data);
            // Afterwards the buffer keeps only the repeated event.
            Assert.Equal(new[] { secondA }, buffer.evtbuffer);
        }

        [Fact]
        public void GenInput_conversions_read_the_value_of_their_own_type()
        {
            GenInput input = new GenInput();

            Assert.Equal(4, input.convertIntValEvt(Evt("x", "int", "4")));
            Assert.Equal(2.5f, input.convertFloatValEvt(Evt("x", "float", "2.5")));
            Assert.Equal((short)7, input.convertShortValEvt(Evt("x", "short", "7")));
            // 9000000000 exceeds the int range, so only the long conversion can hold it.
            Assert.Equal(9000000000L, input.convertLongValEvt(Evt("x", "long", "9000000000")));
            Assert.Equal(1.25m, input.convertDecimalValEvt(Evt("x", "decimal", "1.25")));
            Assert.Equal(0.5, input.convertDoubleValEvt(Evt("x", "double", "0.5")));
        }

        [Fact]
        public void GrammaireA_deserialize_gives_back_what_serialize_wrote()
        {
            GrammaireA grammaire = new GrammaireA();

            // A round trip through text must keep both events and all four fields, in order.
            List<MyEvent> events = grammaire.deserialize(grammaire.serialize(new List<MyEvent> { Evt("x", "int", "4"), Evt("y", "float", "2.5") }));

            Assert.Equal(2, events.Count);
            Assert.Equal(new[] { "x", "1", "int", "4" }, Fields(events[0]));
            Assert.Equal(new[] { "y", "1", "float", "2.5" }, Fields(events[1]));
        }

        [Fact]
        public void GenOutput_polEnvoi1_sends_each_event_in_order()
        {
            GenOutput output = new GenOutput();
            List<MyEvent> sent = new List<MyEvent>();
            output.sendEvt += sent.Add;

            // Events in the text are separated by ';' and their fields by ','.
            output.polEnvoi1("greenNSC,1,bool,True;redEWC,0,bool,False;");

            // One sendEvt per event, in the order they appear in the text.
            Assert.Equal(2, sent.Count);
            Assert.Equal(new[] { "greenNSC", "1", "bool", "True" }, Fields(sent[0]));
            Assert.Equal(new[] { "redEWC", "0", "bool", "False" }, Fields(sent[1]));
        }

        [Fact]
        public void GenOutput_polEnvoi2_sends_the_events_as_one_list()
        {
            GenOutput output = new GenOutput();
            List<List<MyEvent>> lists = new List<List<MyEvent>>();
            output.SendEventList += lists.Add;

            output.polEnvoi2("greenNSC,1,bool,True;redEWC,0,bool,False;");

            // polEnvoi2 raises a single SendEventList with all the events, not one call per event.
            List<MyEvent> list = Assert.Single(lists);
            Assert.Equal(new[] { "greenNSC", "redEWC" }, new[] { list[0].nameEvt, list[1].nameEvt });
        }

        [Fact]
        public void CrossRoadDataTransformer_turns_events_and_properties_into_signals()
        {
            CrossRoadDataTransformer crossRoad = new CrossRoadDataTransformer();
            List<bool> greenNS = new List<bool>();
            List<bool> redEW = new List<bool>();
            crossRoad.greenNS_E += greenNS.Add;
            crossRoad.redEW_E += redEW.Add;

            // Both an incoming event and a property setter raise a signal; setting RedEW raises
            // redEW_E.
            crossRoad.sendGreenNSVal(Evt("greenNSC", "bool", "True"));
            crossRoad.RedEW = true;

            Assert.Equal(new[] { true }, greenNS);
            Assert.Equal(new[] { true }, redEW);
        }

        #endregion

        #region Rules

        [Fact]
        public void GenInput_policies_without_a_match_send_nothing()
        {
            GenInput average = new GenInput();
            List<string> data = new List<string>();
            average.sendData += data.Add;
            // Only float events are averaged, so an int event sends nothing.
            average.polMoyenne(Evt("t", "int", "4"));

            GenInput occurrence = new GenInput();
            occurrence.sendData += data.Add;
            MyEvent once = Evt("a", "int", "4");
            // A name seen once has no second occurrence, so polOccurence sends nothing.
            occurrence.addEvent(once);
            occurrence.polOccurence(once);

            Assert.Empty(data);
        }

        [Fact]
        public void GenInput_conversions_give_0_for_another_type_and_throw_on_bad_text()
        {
            GenInput input = new GenInput();

            // A type that is not the converter's own gives 0 without reading the text, while a
            // matching type with unparsable text throws.
            Assert.Equal(0, input.convertIntValEvt(Evt("x", "float", "2.5")));
            Assert.Equal(0.0, input.convertDoubleValEvt(Evt("x", "int", "4")));
            Assert.Throws<FormatException>(() => input.convertIntValEvt(Evt("x", "int", "four")));
        }

        [Fact]
        public void GrammaireA_deserialize_skips_empty_pieces_and_throws_on_short_ones()
        {
            GrammaireA grammaire = new GrammaireA();

            // The empty piece between ";;" and the blank piece " " are skipped, leaving 2 events.
            Assert.Equal(2, grammaire.deserialize("x,1,int,4;;y,1,int,5; ;").Count);
            // A piece with only three fields throws instead of being skipped.
            Assert.Throws<IndexOutOfRangeException>(() => grammaire.deserialize("x,1,int;"));
        }

        [Fact]
        public void GenOutput_on_empty_text_sends_no_event_and_an_empty_list()
        {
            GenOutput output = new GenOutput();
            List<MyEvent> sent = new List<MyEvent>();
            List<List<MyEvent>> lists = new List<List<MyEvent>>();
            output.sendEvt += sent.Add;
            output.SendEventList += lists.Add;

            // Empty text still raises SendEventList once, with an empty list, while sendEvt is not
            // raised.
            output.polEnvoi1("");
            output.polEnvoi2("");

            Assert.Empty(sent);
            Assert.Empty(Assert.Single(lists));
        }

        [Fact]
        public void CrossRoadDataTransformer_resends_the_stored_value_for_another_name()
        {
            CrossRoadDataTransformer crossRoad = new CrossRoadDataTransformer();
            List<bool> greenNS = new List<bool>();
            crossRoad.greenNS_E += greenNS.Add;

            crossRoad.sendGreenNSVal(Evt("greenNSC", "bool", "True"));
            // A name other than greenNSC still raises greenNS_E, with the stored true and not this
            // event's False.
            crossRoad.sendGreenNSVal(Evt("redEWC", "bool", "False"));

            Assert.Equal(new[] { true, true }, greenNS);
        }

        [Fact]
        public void CircularBuffer_throws_when_empty_or_full()
        {
            // Dequeue on an empty buffer throws.
            CircularBuffer buffer = new CircularBuffer(3);
            Assert.Throws<InvalidOperationException>(() => buffer.Dequeue(null));

            buffer.Enqueue(Evt("a", "int", "1"));
            buffer.Enqueue(Evt("b", "int", "2"));
            // A buffer made with 3 holds only 2 events; the third Enqueue throws.
            Assert.Throws<InvalidOperationException>(() => buffer.Enqueue(Evt("c", "int", "3")));

            Assert.Equal(2, buffer.evtbufferLength);
        }

        #endregion
    }
}
