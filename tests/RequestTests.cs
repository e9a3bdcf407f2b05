/*
 * Checks every request class against the fixture server. Each call scripts the reply for the
 * request's command, sends the request, compares the fields the server received with the expected
 * ones, and then inspects either the request's parsed reply or the client's state. Check does the
 * comparison. Taken wraps it for requests whose reply is an outpost and gives each one a fresh
 * syncId, so an outpost left over from an earlier reply cannot pass. The single fact runs session,
 * outpost, inventory, world, alliance, comms and purchase requests in order against one fixture
 * and one client.
 */
using System;
using System.Linq;
using Client;
using Client.Data;
using DravaRel;
using DravaRel.Requests;
using Xunit;

/// <summary>
/// Every request class: the command and fields that reach the server, and what its OnResult (or,
/// where OnResult reads nothing, LanmeLinClient.ProcessResult) holds after the reply. Replies are
/// written with single quotes for double ones.
/// </summary>
public class RequestTests {
	/// <summary>
	/// These fields go with every request, and Check leaves them out of the comparison, so an
	/// expected fields string lists only what the request itself adds.
	/// </summary>
	static readonly string[] everyRequest = { "cmd", "key", "codexVersion", "syncIdOutpost", "syncIdAlliance" };
	GameFixture game;
	/// <summary>
	/// This counter is shared by all Taken calls in a fact and starts at 0, so the first outpost
	/// reply carries syncId 1, the next carries 2, and so on.
	/// </summary>
	int syncId;

	/// <summary>
	/// Sends request answered by reply; the server must get exactly fields ("a=1&amp;b=2") beside
	/// those every request carries; then holds must hold.
	/// </summary>
	void Check<R>(R request, string command, string fields, string reply, Action<R> holds) where R : ClientRequest {
		// Replies are written with single quotes and become double quotes here, so a reply can
		// never contain a literal single quote.
		game.server.SetReply(command, reply.Replace('\'', '"'));
		Assert.Null(game.Send(request).error);
		// Takes the last request the server saw for this command, drops the common fields and
		// renders each remaining field as key=value.
		var sent = game.Last(command).fields.Where(f => !everyRequest.Contains(f.Key)).Select(f => f.Key + "=" + f.Value);
		// RemoveEmptyEntries lets an empty fields string mean no extra fields. Splitting "" yields
		// nothing, whereas a plain Split would yield one empty entry and the comparison would
		// fail.
		var expected = fields.Split('&', StringSplitOptions.RemoveEmptyEntries);
		// Both sides are sorted ordinally, so field order does not matter, and both are prefixed
		// with the command so a failure names the request. For example, expected
		// "useGold=0&buildingType=Headquarters" becomes
		// "game.build?buildingType=Headquarters&useGold=0".
		Assert.Equal(command + "?" + string.Join("&", expected.OrderBy(f => f, StringComparer.Ordinal)),
			command + "?" + string.Join("&", sent.OrderBy(f => f, StringComparer.Ordinal)));
		holds(request);
	}

	/// <summary>
	/// For a request whose OnResult reads nothing: the reply's outpost (a new syncId and the members
	/// in outpost) and the reply's other members (rest) reach the client through ProcessResult.
	/// </summary>
	void Taken<R>(R request, string command, string fields, string outpost = "", Action<LanmeLinClient> holds = null, string rest = "") where R : ClientRequest {
		// The pre-increment gives each Taken call a new id. The reply's outpost carries that id
		// and the client must then report it, which shows that this particular reply was
		// processed.
		int id = ++syncId;
		// For syncId 3 and outpost "'level':2", the reply is
		// {'outpost':{'_id':'Commander','syncId':3,'level':2}}. A non-empty rest is appended as
		// further top-level members.
		string reply = "{'outpost':{'_id':'Commander','syncId':" + id + (outpost == "" ? "" : "," + outpost) + "}"
			+ (rest == "" ? "" : "," + rest) + "}";
		// The holds passed to Taken receive the client rather than the request, because these
		// requests read nothing from the reply themselves.
		Check(request, command, fields, reply, r => {
			Assert.Equal(id, game.client.outpost.syncId);
			holds?.Invoke(game.client);
		});
	}

	[Fact]
	public void EveryRequestSendsItsFieldsAndReadsItsReply() {
		// Assigning the field lets Check and Taken reach this fixture. The steps share one client,
		// so earlier replies shape the state that later ones see.
		using (game = new GameFixture()) {
			// Session
			Taken(new RegisterRequest("Rookie", "device1"), "guest.register", "registerUsername=Rookie&registerPassword=device1",
				rest: "'user':{'username':'Rookie','key':'k1'}", holds: c => Assert.Equal("Rookie", c.Username));
			// Each reply's user member sets the client's Username, so this login replaces the name
			// set by the register call above.
			Taken(new LoginRequest("Commander", "pw"), "guest.login", "loginUsername=Commander&loginPassword=pw",
				rest: "'user':{'username':'Commander','key':'k2'}", holds: c => Assert.Equal("Commander", c.Username));
			Taken(new PushTokenRequest("tok"), "common.user.pushtoken", "token=tok");
			Taken(new FacebookLinkIDRequest("fb1"), "common.facebook.link", "facebookID=fb1");
			Taken(new ChangePasswordRequest("secret", "me@example.com", true), "game.changePassword", "newPassword=secret&newEmail=me@example.com&contact=1");
			Taken(new FeedbackRequest("Great"), "game.feedback", "message=Great");

			// Outpost
			Taken(new BuildRequest(Building.Type.Headquarters, false), "game.build", "buildingType=Headquarters&useGold=0",
				"'buildings':{'Headquarters':{'level':3}}", c => Assert.Equal(3, c.outpost.GetBuilding(Building.Type.Headquarters).level));
			// The true useGold flag goes out as 1, whereas the false flag in the build call above
			// went out as 0.
			Taken(new BuildCollectFilter(Building.Type.MetalMine, true), "game.collectBuild", "buildingType=MetalMine&useGold=1",
				"'buildings':{'MetalMine':{'level':2}}", c => Assert.Equal(2, c.outpost.GetBuilding(Building.Type.MetalMine).level));
			// After the create reply, the client's queue must hold exactly one entry, with the
			// amount the reply gives.
			Taken(new CreateRequest(Unit.Type.LightTier1, 5, false), "game.create", "unitType=LightTier1&amount=5&useGold=0",
				"'queue':[{'type':'LightTier1','amount':5,'duration':30}]", c => Assert.Equal(5, c.outpost.queue.Single().amount));
			Taken(new CreateCollectRequest(true), "game.collectCreate", "useGold=1",
				"'units':{'LightTier1':15}", c => Assert.Equal(15, c.outpost.GetShip(Unit.Type.LightTier1).amount));
			Taken(new CancelProductionRequest(Building.Type.ArmsFactory), "game.cancelProduction", "buildingType=ArmsFactory");
			Taken(new ExchangeResourcesRequest("metal", "gold", 100), "game.exchangeResources", "fromType=metal&toType=gold&amount=100",
				"'resources':{'metal':900,'power':0,'gold':45}", c => Assert.Equal(45, c.outpost.resources.gold));
			Taken(new BuyShieldRequest("day"), "game.shield", "shieldType=day",
				"'shield':{'sec':2000000000}", c => Assert.Equal(2000000000, c.outpost.shield.sec));
			Taken(new RedeemMissionRequest("kill"), "game.rewards.mission", "mission=kill",
				"'missions':{'kill':{'current':10,'target':10}}", c => Assert.True(c.outpost.IsMissionComplete("kill")));
			// This uses Check, not Taken, because this request's OnResult reads the reward itself,
			// so holds inspects the request.
			Check(new RedeemBattlePackRequest(1), "game.rewards.battlePack", "level=1",
				"{'reward':{'dateOpened':{'sec':5000},'item':{'id':'4','level':2},'resources':{'metal':200}}}", r => {
					Assert.Equal(5000, r.reward.dateOpened.sec);
					Assert.Equal("4", r.reward.item.id);
					Assert.Equal(200, r.reward.resources.metal);
				});
			// An empty fields string means the request sends nothing beyond the common fields.
			Check(new RedeemDailyRewardRequest(), "game.rewards.dailyReward", "", "{'battlePack':2,'mail':{'subject':'Daily reward'}}",
				r => Assert.Equal((2, "Daily reward"), (r.battlePack, r.mail.subject)));
			Check(new RewardPromoCodeRequest("CODE1"), "game.rewards.promoCode", "promoCode=CODE1", "{'redeemMessage':'Enjoy'}",
				r => Assert.Equal("Enjoy", r.redeemMessage));

			// Commander and inventory
			var item = new InventoryItem { id = "3", level = 2 };
			Taken(new ChangeCommanderRequest("1"), "game.changeCommander", "commander=1",
				"'commander':{'_id':'1','exp':0}", c => Assert.Equal("1", c.outpost.commander._id));
			// The same item is equipped, unequipped and deleted, and each request sends its id and
			// level as itemId and itemLvl.
			Taken(new EquipInventoryRequest(item), "game.inventory.equip", "itemId=3&itemLvl=2",
				"'inventoryEquipped':[{'id':'3','level':2}]", c => Assert.Equal("3", c.outpost.inventoryEquipped.Single().id));
			Taken(new UnEquipInventoryRequest(item), "game.inventory.unequip", "itemId=3&itemLvl=2",
				"'inventory':[{'id':'3','level':2}]", c => Assert.Equal((2, 0), (c.outpost.inventory.Single().level, c.outpost.inventoryEquipped.Count)));
			// The true flag is sent as itemEquipped=1. The reply's outpost names no inventory, yet
			// the client's inventory must end up empty.
			Taken(new DeleteInventoryRequest(item, true), "game.inventory.delete", "itemId=3&itemLvl=2&itemEquipped=1",
				holds: c => Assert.Empty(c.outpost.inventory));
			Taken(new BuyInventoryRequest("3", true), "game.inventory.buy", "itemType=3&useGolds=1");

			// World and attack
			Check(new WorldScanRequest(3, -2), "game.world.scan", "x=3&y=-2", "{'area':{'_id':'3_-2','3_-1':'Wolves','age':{'sec':1000}}}", r => {
				// The area _id "3_-2" yields x and y, and the member keyed "3_-1" is what Get(3,
				// -1) returns.
				Assert.Equal((3, -2, 1000), (r.area.x, r.area.y, r.area.age.sec));
				Assert.Equal("Wolves", r.area.Get(3, -1));
			});
			Check(new FindMatchRequest(2), "game.findMatch", "offset=2", "{'match':{'_id':'Rival','units':{'HeavyTier1':12}}}",
				r => Assert.Equal(("Rival", 12), (r.match._id, r.match.GetShip(Unit.Type.HeavyTier1).amount)));
			Check(new OutpostRequest("Rival"), "game.outpost", "target=Rival", "{'target':{'_id':'Rival','alliance':'Wolves'}}",
				r => Assert.Equal(("Rival", "Wolves"), (r.outpost._id, r.outpost.alliance)));
			// Without a target, OutpostRequest sends no field and its reply becomes the client's
			// own outpost, unlike the targeted call just above.
			Taken(new OutpostRequest(), "game.outpost", "");
			Check(new ScanFleetRequest("Rival"), "game.scan.fleet", "targetId=Rival", "{'scan':{'accuracy':0.5,'targetId':'Rival','ships':{'AirTier1':4}}}",
				r => Assert.Equal((0.5f, "Rival", 4), (r.scan.accuracy, r.scan.targetId, r.scan.ships.Single(s => s.type == Unit.Type.AirTier1).amount)));
			Taken(new DispatchRequest("Rival"), "game.dispatch", "targetId=Rival",
				"'outbound':{'to':'Rival','start':{'sec':1000},'end':{'sec':2000},'units':{'LightTier1':5}}",
				c => Assert.Equal(("Rival", 2000, 5), (c.outpost.outbound.to, c.outpost.outbound.end.sec, c.outpost.outbound.units.Single(u => u.type == Unit.Type.LightTier1).amount)));
			Check(new UserPlanetRequest("u1"), "game.user.planet", "userId=u1", "{'userPlanet':{'_id':'Rival'}}", r => Assert.Equal("Rival", r.planet._id));
			Check(new GetEventsFilter(), "game.events.list", "", "{'events':[{'x':5,'y':6,'startDate':{'sec':100},'endDate':{'sec':200}}]}",
				r => Assert.Equal((5, 6, 200), (r.events.Single().x, r.events.Single().y, r.events.Single().endDate.sec)));
			Check(new EventDetailRequest(), "game.events.current", "",
				"{'event':{'x':5,'killed':3},'entrys':[{'_id':'Rival','killed':9}],'myEntry':{'_id':'Commander','lost':2}}",
				r => Assert.Equal((3, "Rival", 9, 2), (r.currentEvent.killed, r.entrys.Single()._id, r.entrys.Single().killed, r.myEntry.lost)));

			// Alliances and leaderboards
			Check(new AllianceRequest("Wolves"), "game.alliance.get", "target=Wolves", "{'target':{'name':'Wolves','x':3,'y':4}}",
				r => Assert.Equal(("Wolves", 3, 4), (r.alliance.name, r.alliance.x, r.alliance.y)));
			// Here the outpost member only names the alliance, while rest carries the full
			// alliance record. The syncId checked in holds, 5, comes from rest.
			Taken(new AllianceCreateRequest("Wolves"), "game.alliance.create", "name=Wolves", "'alliance':'Wolves'",
				c => Assert.Equal(("Wolves", 5), (c.alliance.name, c.alliance.syncId)), "'alliance':{'name':'Wolves','syncId':5}");
			Taken(new AllianceJoinRequest("Wolves"), "game.alliance.join", "name=Wolves", "'alliance':'Wolves'",
				c => Assert.Equal(6, c.alliance.syncId), "'alliance':{'name':'Wolves','syncId':6}");
			// Rookie's "member" status comes from rest's members map. The kick below sends an
			// empty map, and the client's members must then be empty.
			Taken(new AllianceUserApproveRequest("Rookie"), "game.alliance.approve", "name=Rookie", "'alliance':'Wolves'",
				c => Assert.Equal("member", c.alliance.members["Rookie"].status), "'alliance':{'name':'Wolves','members':{'Rookie':{'rating':100,'status':'member'}}}");
			Taken(new AllianceUserKickRequest("Rookie"), "game.alliance.kick", "name=Rookie", "'alliance':'Wolves'",
				c => Assert.Empty(c.alliance.members), "'alliance':{'name':'Wolves','members':{}}");
			// The reply has no alliance member at all, and IsInAlliance must become false.
			Taken(new AllianceLeaveRequest(), "game.alliance.leave", "", holds: c => Assert.False(c.IsInAlliance));
			// The arguments (2, 10) are sent as page=2 and count=10, and leaderboardMax is read
			// back as max.
			Check(new AllianceLeaderboardRequest(2, 10), "game.leaderboard.alliance", "count=10&page=2",
				"{'leaderboard':[{'name':'Wolves'},{'name':'Bears'}],'leaderboardMax':40}",
				r => Assert.Equal("Wolves Bears 40", string.Join(" ", r.leaderboard.Select(a => a.name)) + " " + r.max));
			Check(new PlanetLeagueRequest(3), "game.leaderboard.league", "page=3", "{'leaderboard':[{'_id':'Rival','rank':{'currentRating':1200}}]}",
				r => Assert.Equal(("Rival", 1200), (r.leaderboard.Single()._id, r.leaderboard.Single().rank.currentRating)));
			Check(new PlanetLeagueStatsRequest(), "game.leaderboard.leagueStats", "", "{'ranks':[10,50],'pageRanks':[1,2]}",
				r => Assert.Equal("10,50 1,2", string.Join(",", r.ranks) + " " + string.Join(",", r.pageRanks)));
			Check(new SearchUserRequest("Ri"), "game.search.user", "search=Ri", "{'users':['Rival','Rick']}", r => Assert.Equal(new[] { "Rival", "Rick" }, r.users));
			Check(new SearchAllianceRequest("Wo"), "game.search.alliance", "search=Wo", "{'alliances':['Wolves']}", r => Assert.Equal(new[] { "Wolves" }, r.alliances));
			Check(new UserSearchRequest("Ri"), "game.user.search", "search=Ri", "{'users':[{'username':'Rival'}],'search':'ri'}",
				r => Assert.Equal(("Rival", "ri"), (r.users.Single().username, r.search)));

			// Comms
			Check(new MailboxRequest(1, 4), "game.mail", "count=4&page=1",
				"{'mail':[{'_id':{'$id':'m1'},'sequence':7,'subject':'Hello','fromId':'Rival','dateAdded':{'sec':900},'battlePack':2}]}",
				r => Assert.Equal(("m1", 7, "Hello", "Rival", 900, 2), (r.mail.Single()._id._id, r.mail.Single().sequence, r.mail.Single().subject,
					r.mail.Single().fromId, r.mail.Single().dateAdded.sec, r.mail.Single().battlePack)));
			// The arguments are sent as toUser, subject and message.
			Taken(new MailSendRequest("Rival", "Hi", "Body"), "game.mail.send", "toUser=Rival&message=Body&subject=Hi");
			Check(new AnnoucementsRequest(), "game.annoucements", "", "{'annoucements':[{'subject':'News','message':'Hi'}]}",
				r => Assert.Equal(("News", "Hi"), (r.annoucements.Single().subject, r.annoucements.Single().message)));
			// The date hint is sent as its seconds, 1000. The feed mixes a chat item with a
			// namespaced _type, a generic item and an item with an unknown _type.
			Check(new FeedRequest("alliance", "Wolves", new MongoDate(1000), "Hello"), "game.feed", "type=alliance&target=Wolves&msg=Hello&dateHint=1000",
				@"{'feed':[{'_type':'LanmeLin\\data\\feed\\ChatFeedItem','_id':{'$id':'f1'},'user':'Rival','message':'Hi','privilege':2,'dateAdded':{'sec':900}},
					{'_type':'GenericFeedItem','_id':'f2'},{'_type':'Unknown'}]}", r => {
					// The chat item's _id arrives as a $id object and the generic item's _id as a
					// string, but both read back as plain strings.
					var chat = Assert.IsType<ChatFeedItem>(r.feed[0]);
					Assert.Equal(("f1", "Rival", "Hi", 2, 900), (chat._id, chat.user, chat.message, chat.privilege, chat.dateAdded.sec));
					Assert.Equal("f2", Assert.IsType<GenericFeedItem>(r.feed[1])._id);
					// The item with an unknown _type is dropped, leaving two entries.
					Assert.Equal(2, r.feed.Count);
				});
			// In the two-argument form, target is sent empty and neither msg nor dateHint is sent.
			// A reply without a feed leaves an empty list rather than null.
			Check(new FeedRequest("global", ""), "game.feed", "type=global&target=", "{}", r => Assert.Empty(r.feed));
			// With a message id, messageId is added to the request; without one, as in the call
			// below, only userId is sent.
			Taken(new ReportUserRequest("Rival", new MongoID { _id = "m1" }), "game.reportUser", "userId=Rival&messageId=m1");
			Taken(new ReportUserRequest("Rival"), "game.reportUser", "userId=Rival");
			Taken(new BlockUserRequest("Rival"), "game.blockUser", "userId=Rival");

			// Purchases
			Check(new PurchaseRequest("gold1", "rcpt"), "common.iap.purchase", "type=gold1&receipt=rcpt&billingV3=true", "{'purchase':{'valid':true}}",
				r => Assert.True(r.state.valid));
			Check(new GeneratePendingIAPRequest("gold1"), "common.iap.pending", "productId=gold1", "{'requestID':'p1'}", r => Assert.Equal("p1", r.requestID));

			// Logout's reply is also an outpost, and the client must take its new syncId.
			Taken(new LogoutRequest(), "common.user.logout", "");
		}
	}
}
