/*
 * Lists announcements in a paginated window and stores in PlayerPrefs the codex announcement
 * version last fetched. HasNew is true while the two versions differ, and Refresh reloads only
 * then.
 */
using UnityEngine;

using System.Collections.Generic;

using Client;
using Client.Data;
using Client.Data.CodexData;

namespace Windows.Comms
{
    public class AnnouncementsView : PaginatedWindow
    {
        public static int announcementVersion
        {
            get { return PlayerPrefs.GetInt("announcementVersion", 0); }
            set{ PlayerPrefs.SetInt("announcementVersion",value); }
        }

        public static bool HasNew
        {
            get { return announcementVersion != Codex.instance.announcementVersion;}
        }

        void Start()
        {
            Reload();
        }

        public override void Refresh ()
        {
            base.Refresh ();
            if(HasNew) Reload();
        }

        protected override void Reload ()
        {
            maxPages = 0;
            // paginationActive serves as a busy flag: while a request is in flight, further
            // reloads return here, and the response sets the flag back even on error.
            if(!paginationActive) return;
            paginationActive = false;
            base.Reload ();

            ClientManager.client.Send(new AnnoucementsRequest(), (request,result) => {
                paginationActive = true;
                if(result.error == null)
                {
                    // The version is stored only on success, so a failed request leaves HasNew
                    // true.
                    announcementVersion = Codex.instance.announcementVersion;
                    CacheManager.SaveAnnoucements(request.annoucements);
                    Load(request.annoucements);
                }
            });
        }

        
        
        private void Load(List<Client.Data.Mail> items)
        {
            if(items == null) return;
            items.ForEach(announce => {
                // A row comes from ReuseItem when it has one, otherwise from a new copy of item.
                GameObject row = ReuseItem() ?? Instantiate(item) as GameObject;
                MailMessage message = row.GetComponent<MailMessage>();
                AddItem(row, -2.3f);
                message.SetMail(announce);
                row.SetActive(true);
            });
        }
    }
}
