using System.Linq;
using Client;
using Client.Data.CodexData;
using UnityEngine;
using Windows;
using Windows.Comms;
using Xunit;

/// <summary>
/// Mail, chat and announcements, through their views with the parts their scenes would hold.
/// </summary>
public class CommsTests {
	/// <summary>
	/// A reply of chat lines from..to, the newest first, one a second.
	/// </summary>
	static string Feed(int from, int to) {
		// Lines run from to down to from, newest first; line i is dated now - 100 + i, so
		// Feed(1,3) gives c3, c2, c1, each a second older than the last.
		var lines = Enumerable.Range(from, to - from + 1).Reverse().Select(i => "{'_type':'LanmeLin\\\\data\\\\feed\\\\ChatFeedItem','_id':'c" + i
			+ "','user':'Rival','message':'Hi','dateAdded':{'sec':" + (MongoDate.NowUTC.sec - 100 + i) + "}}");
		// The single quotes of the template become the double quotes of JSON.
		return ("{'feed':[" + string.Join(",", lines) + "]}").Replace('\'', '"');
	}

	static InputElement[] Tabs(int count) {
		return Enumerable.Range(0, count).Select(i => new GameObject("Tab " + i).AddComponent<InputElement>()).ToArray();
	}

	static string Mails(int newest) {
		// Four mails from newest down: Mails(8) gives sequences 8, 7, 6, 5 and Mails(4) gives 4 to
		// 1.
		var mails = Enumerable.Range(newest - 3, 4).Reverse().Select(i => "{\"sequence\":" + i + ",\"subject\":\"Raid " + i + "\"}");
		return "{\"mail\":[" + string.Join(",", mails) + "]}";
	}

	[Fact]
	public void MailPagesEndAtTheLastFullPageAndReadSeenPagesFromTheCache() {
		using (var game = new GameFixture()) {
			game.Register();
			CacheManager.ClearUserCaches();
			// Clears this stored key so that an earlier test's value does not carry over.
			PlayerPrefs.DeleteKey("lastCachedSequnce_");
			game.client.User.mailBox.sequence = game.client.User.mailBox.totalMail = 8;
			// With sequence and total both 8, all eight mails count as new.
			Assert.Equal(8, MailView.newMailCount);

			game.server.SetReply("game.mail", Mails(8));
			var row = GameFixture.LoadScene<MailMessage>(m => m.mailIcon.sprite = new GeekSpriteReference("UI", "Mail"));
			// The row is a template: it is inactive, sits under the view and is handed to it as
			// the item to copy.
			row.gameObject.SetActive(false);
			var view = GameFixture.LoadScene<MailView>(v => {
				v.item = row.gameObject;
				row.transform.parent = v.transform;
				v.tabMenu.tabs = Tabs(2);
			});
			var main = GameFixture.MainScene();
			var opened = GameFixture.LoadScene<ViewMailWindow>();
			view.Show();
			Assert.True(EngineLoop.RunUntil(() => MailView.newMailCount == 0, 10));
			// Eight mails make two pages, and the first shows the newest two rows as Raid 8 and
			// Raid 7.
			Assert.Equal("1/2", view.pageText.text);
			var rows = view.GetComponentsInChildren<MailMessage>();
			Assert.Equal("Raid 8 Raid 7", rows[0].subjectText.text + " " + rows[1].subjectText.text);
			GameFixture.Tap(rows[1].viewButton);
			Assert.Contains("Raid 7", opened.subjectText.text);

			game.server.SetReply("game.mail", Mails(4));
			GameFixture.Tap(view.nextButton);
			// The second page comes from the server, asked for as page "1"; mail 1 showing up in
			// the cache means it arrived.
			Assert.True(EngineLoop.RunUntil(() => CacheManager.GetMail(1) != null, 10));
			Assert.Equal("1", game.Last("game.mail").fields["page"]);
			// Another next on the last page stays at 2/2.
			GameFixture.Tap(view.nextButton);
			Assert.Equal("2/2", view.pageText.text);

			// Page 1 is read back from the cache, so the count of game.mail requests stays at 2.
			GameFixture.Tap(view.backButton);
			Assert.Equal("1/2", view.pageText.text);
			Assert.Equal(2, game.server.requests.Count(r => r.command == "game.mail"));
			WindowManager.defaultManager.closeWindow(main);
			Object.Destroy(main.gameObject);
			Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void MailStampedAheadOfTheClockReadsAsSecondsOld() {
		using (var game = new GameFixture()) {
			game.Register();
			var mail = new Client.Data.Mail();
			// Dated 5 s after the server-adjusted now, this mail would otherwise have a negative
			// age.
			mail.PopulateFromJSON(new JSONWrapper("{\"subject\":\"Raid\",\"dateAdded\":{\"sec\":" + (game.client.serverAdjustedUTC.sec + 5) + "}}"));
			var row = GameFixture.LoadScene<MailMessage>(m => m.mailIcon.sprite = new GeekSpriteReference("UI", "Mail"));
			row.SetMail(mail);
			EngineLoop.RunFrame();
			// Mail ahead of the clock still reads as a past age, in the form " second ago".
			Assert.EndsWith(" second ago", row.dateText.text);
		}
	}

	[Fact]
	public void MailGoesAsTypedAndTheFormStartsOver() {
		using (var game = new GameFixture()) {
			game.Register();
			var form = GameFixture.LoadScene<SendMailForm>();
			// An empty form sends nothing: the window manager does not go into loading.
			GameFixture.Tap(form.sendButton);
			Assert.False(WindowManager.defaultManager.isLoading);
			form.to.SetText("Rival");
			form.subject.SetText("Hi");
			form.message.SetText("Body");
			game.server.SetReply("game.mail.send", "{}");
			GameFixture.Tap(form.sendButton);
			var loading = GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => loading.messageText.text == "Message sent!", 10));
			var sent = game.Last("game.mail.send").fields;
			Assert.Equal("Rival Hi Body", sent["toUser"] + " " + sent["subject"] + " " + sent["message"]);
			// After sending, the To field is back to its placeholder text.
			Assert.Equal("Username..", form.to.GetText());
			LoadingWindow.Hide();
			Object.Destroy(form.gameObject);
		}
	}

	[Fact]
	public void ChatKeepsTheNewest20LinesOnceAndTheEliteChannelForPremium() {
		using (var game = new GameFixture()) {
			game.Register();
			GameSettings.Init();
			game.server.SetReply("game.feed", Feed(1, 15));
			var view = GameFixture.LoadScene<ChatView>(v => v.chatMenu.tabs = Tabs(3));
			// 15 server lines plus a welcome line from _system make 16, and the welcome line sits
			// last, at index 15.
			Assert.True(EngineLoop.RunUntil(() => view.currentlyDisplayed.Count == 16, 10));
			Assert.Equal("_system", ((Client.Data.ChatFeedItem)view.currentlyDisplayed[15].item).user);

			// The next request asks from the newest line of the server, not from the welcome notice.
			string newest = view.currentlyDisplayed[14].item.dateAdded.sec.ToString();
			// Feed(11,20) repeats c11 to c15 and adds c16 to c20.
			game.server.SetReply("game.feed", Feed(11, 20));
			view.inputText.SetText("Hello");
			view.sendButton.OnInputUp(new MouseInput(0, null));
			Assert.True(EngineLoop.RunUntil(() => view.currentlyDisplayed.Any(m => m.item._id == "c20"), 10));
			Assert.Equal(("Hello", newest), (game.Last("game.feed").fields["msg"], game.Last("game.feed").fields["dateHint"]));
			var ids = view.currentlyDisplayed.Select(m => m.item._id).ToList();
			// 16 lines plus 5 new ones make 21, cut to 20: c1 drops, c2 to c15 stay before the
			// welcome line (whose _id is null), and c16 to c20 follow it.
			Assert.Equal(20, ids.Distinct().Count());
			Assert.Equal(new[] { "c2", "c15", null, "c16" }, new[] { ids[0], ids[13], ids[14], ids[15] });

			// For this player, tab 1 shows the elite-only panel and hides the chat scroll area.
			view.chatMenu.SwapTab(1);
			Assert.True(view.eliteOnly.activeSelf);
			Assert.False(view.scrollArea.gameObject.activeSelf);
			Object.Destroy(view.gameObject);
		}
	}

	[Fact]
	public void AnnouncementsClearTheirBadgeOnceFetched() {
		using (var game = new GameFixture()) {
			// An announcement version of 3 in the codex makes HasNew true before anything is
			// fetched.
			Codex.instance.PopulateFromJSON(new JSONWrapper("{\"announcementVersion\":3}"));
			Assert.True(AnnouncementsView.HasNew);
			game.server.SetReply("game.annoucements", "{\"annoucements\":[]}");
			var view = GameFixture.LoadScene<AnnouncementsView>();
			// Even an empty announcement list clears the badge once it is fetched.
			Assert.True(EngineLoop.RunUntil(() => !AnnouncementsView.HasNew, 10));
			Object.Destroy(view.gameObject);
		}
	}
}
