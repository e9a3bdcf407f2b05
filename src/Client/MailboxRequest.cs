/*
 * Fetches one page of mail with "game.mail", posting the page and page size as strings under
 * "page" and "count". On success, the "mail" array fills the mail list; on error, the list keeps
 * its earlier contents.
 */
using System.Collections.Generic;
using DravaRel;
using Client.Data;
using Windows;


namespace Client
{
    public class MailboxRequest : LanmeLinRequest
    {
        public int page;
        /// <summary>
        /// The default of 5 is always replaced, because the only constructor sets pageSize.
        /// </summary>
        public int pageSize = 5;
        public List<Mail> mail = new List<Mail>();

        public MailboxRequest(int page, int pageSize)
        {

			this.page = page;
			this.pageSize = pageSize;
        }



        public override void OnResult(AuthWWW.Result result)
        {

            if (result.error == null)
            {

                result.json.Get<Mail>("mail", ref mail);
            }
        }

        public override string GetCommand() { return "game.mail"; }

        public override void Populate(AuthWWWForm form)
        {
            form.Add("count", pageSize.ToString());
			form.Add("page", page.ToString());

		}

    }
}
