/*
 * Lists world events through "game.events.list" with no request fields. On success, the "events"
 * array from the reply is read into the public events list, which starts empty.
 */
using System.Collections.Generic;
using DravaRel;
using Client.Data;

namespace Client
{
    public class GetEventsFilter : LanmeLinRequest
    {
        public List<WorldEvent> events = new List<WorldEvent>();

        public GetEventsFilter()
        {
        }


        public override void OnResult(AuthWWW.Result result)
        {

            if (result.error == null)
            {

                result.json.Get<WorldEvent>("events", ref events);
          
            }


        }

        public override string GetCommand() { return "game.events.list"; }


        public override void Populate(AuthWWWForm form)
        {

        }
    }
}
