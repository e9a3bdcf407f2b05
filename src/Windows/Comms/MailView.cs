/*
 * Pages the mailbox four mails at a time, reading each page from the local mail cache by sequence
 * number and asking the server only when any mail in it is missing. The highest sequence shown is
 * kept in PlayerPrefs; comparing it with the mailbox sequence gives the new-mail flag and count
 * that CommsWindow polls. Two tabs switch between the inbox and a send form that ShowSendMail can
 * prefill.
 */
using UnityEngine;
using System.Collections.Generic;

using Client;
using Client.Data;
using Client.Data.CodexData;

namespace Windows.Comms
{
    public class MailView : PaginatedWindow
    {
        private const int PageSize = 4;

        /// <summary>
        /// Load only raises this value; nothing here lowers it.
        /// </summary>
        private static int cachedSequence
        {
            get { return PlayerPrefs.GetInt("lastCachedSequnce_", 0); }
            set{ PlayerPrefs.SetInt("lastCachedSequnce_",value); }
        }

        public static bool hasNewMail
        {
            // False when logged out or when the mailbox holds no mail.
            get{ return ClientManager.client.isLoggedIn ? (ClientManager.client.User.mailBox.sequence > cachedSequence && ClientManager.client.User.mailBox.totalMail > 0) : false; }
        }

        public static int newMailCount
        {
            // e.g. mailbox sequence 12 with 9 cached gives 3.
            get{ return hasNewMail ? (ClientManager.client.User.mailBox.sequence - cachedSequence) : 0; }
        }

        public TabMenu tabMenu;
        public GameObject inboxView;
        public SendMailForm sendView;

        protected override void OnEnable ()
        {
            base.OnEnable ();
            tabMenu.OnTabSelected += HandleTabSelected;
        }
        
        protected override void OnDisable ()
        {
            base.OnDisable ();
            tabMenu.OnTabSelected -= HandleTabSelected;
        }
        
        void HandleTabSelected (int index)
        {
            inboxView.SetActive(index == 0);
            sendView.gameObject.SetActive(index == 1);
        }

        public void ShowSendMail(string mailTo )
        {
            tabMenu.SwapTab(1);
            sendView.to.SetText(mailTo);
        }

        public void ShowSendMail(string mailTo, string subject)
        {
            tabMenu.SwapTab(1);
            sendView.to.SetText(mailTo);
            sendView.subject.SetText(subject);
        }

        private List<Client.Data.Mail> LoadCachedPage(int page)
        {
            List<Client.Data.Mail> mails = new List<Client.Data.Mail>();

            // Sequences are read newest first: sequence 20 with 10 mails gives end 10. Page 1
            // reads 16 down to 13, and page 2 reads 12 and 11 because to is clamped to end.
            int offset = ClientManager.client.User.mailBox.sequence;
            int end = offset - ClientManager.client.User.mailBox.totalMail;
            int from = offset - page * PageSize;
            int to = from - PageSize;
            to = (to < end) ? end : to;

            Debug.LogWarning("Loading page "+page + " last:"+offset+" end:"+end+" "+from+"->"+to);

            for(int i = from; i > to; i--)
            {
                Client.Data.Mail mail = CacheManager.GetMail(i);
                if(mail == null) 
                {
                    Debug.LogWarning("We had no cached item for sequce "+i);
                    // One missing mail discards the whole page, so it is fetched from the server
                    // instead.
                    return null;
                }
                mails.Add(mail);
            }
            return mails;
        }

        protected override void Reload ()
        {
            // The last page index: 10 mails give 2, 8 mails give 1.
            maxPages = Mathf.FloorToInt((ClientManager.client.User.mailBox.totalMail - 1)/PageSize);
            // maxPages updates even while a load is in flight; with no mail, (0 - 1) / 4 truncates
            // to 0.
            if(!paginationActive) return;
            paginationActive = false;
            base.Reload ();
            
            // don't call if not needed (no messages sent)
            if(ClientManager.client.User.mailBox.sequence == 0)
            {
                Load(new List<Client.Data.Mail>());
                return;
            }

            // do we have it loaded from our cache
            List<Client.Data.Mail> cached = LoadCachedPage(page);
            if(cached != null) Load(cached);
            else ClientManager.client.Send(new MailboxRequest(page, PageSize), (request,result) => {
                // if view is gone
                paginationActive = true;
                // Unity's == reports a destroyed view as null; the busy flag is restored before
                // that check.
                if(this == null) return;
                // once we get a server resule
                if(result.error == null && request.mail.Count > 0)
                {
                    // save to the cache
                    request.mail.ForEach(CacheManager.SaveMail);
                }

                // The reply's page replaces the current one before its mails are drawn.
                page = request.page;
                Load(request.mail);
            });
        }
        
        private void Load(List<Client.Data.Mail> data)
        {
            // Clearing the busy flag here also covers the cached and empty-mailbox paths, which
            // get no reply.
            paginationActive = true;

            for(int i = 0; i < data.Count; i ++)
            {
                Client.Data.Mail mail = data[i];

                // cache its sequence with us
                cachedSequence = Mathf.Max(cachedSequence, mail.sequence);

                GameObject row = ReuseItem() ?? Instantiate(item) as GameObject;
                MailMessage message = row.GetComponent<MailMessage>();
                AddItem(row, -2.3f);
                message.SetMail(mail);
                row.SetActive(true);
            }
        }

        public override void Refresh ()
        {
            base.Refresh ();
            // Every Refresh reloads the current page.
            Reload();
        }
    }
}
