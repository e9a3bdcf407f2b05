/*
 * Fetches the current world event with "game.events.current" and sends no request fields. On
 * success, OnResult fills the event, the list of entries and the player's own entry from the
 * reply. On error, all three keep their earlier values, which are null before the first reply.
 */
using System.Collections.Generic;
using DravaRel;
using Client.Data;

namespace Client
{
    public class EventDetailRequest : LanmeLinRequest
    {
        public EventDetailRequest()
        {
        }

        public WorldEvent currentEvent { get; private set; }
        public List<WorldEventEntry> entrys { get; private set; }
        public WorldEventEntry myEntry { get; private set; }

        public override void OnResult(AuthWWW.Result result)
        {

            if (result.error == null)
            {

                currentEvent = result.json.Get<WorldEvent>("event");
                // A fresh list is filled through the ref call and only then assigned to entrys, so
                // the property is replaced on each successful reply rather than appended to.
                List<WorldEventEntry> entries = new List<WorldEventEntry>();
                result.json.Get<WorldEventEntry>("entrys", ref entries);
                entrys = entries;
                myEntry = result.json.Get<WorldEventEntry>("myEntry");


            }


        }

        public override string GetCommand() { return "game.events.current"; }


        public override void Populate(AuthWWWForm form)
        {

        }
    }
}
