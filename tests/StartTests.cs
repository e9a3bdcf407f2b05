/*
 * Starts a local reply server, builds an InitWindow scene and runs one frame, then checks the
 * client's address, store products, text tokens, the camera dispatcher and an HQ-level criterion,
 * first before and then after registering a user.
 */
using System;
using System.IO;
using Client;
using Client.Data.CodexData;
using GameServer;
using UnityEngine;
using Windows;
using Xunit;

public class StartTests {
	[Fact]
	public void InitWindowStartsTheClientAndItsServices() {
		// The using block disposes the server even when an assert fails part way.
		using (var server = new Server("http://+:" + ProxySetting.port + "/", Path.Combine(AppContext.BaseDirectory, "replies"))) {
			server.Start();
			var scene = new GameObject("InitWindow");
			scene.AddComponent<InitWindow>();
			EngineLoop.RunFrame();

			Assert.Equal("http://api.gameserver.example", ClientManager.client.serverAddress);
			foreach (string id in PurchaseInfo.ProductIDList()) {
				Assert.NotNull(StoreManager.instance.GetProduct(id));
			}
			Assert.Equal("0", ReflectiveStrings.Replace("[[gold]]"));
			var dispatcher = (OrderedCameraDispatcher)UnityEngine.Object.FindObjectOfType(typeof(OrderedCameraDispatcher));
			Assert.NotNull(dispatcher);
			var hq = new Criteria();
			hq.PopulateFromJSON(new JSONWrapper("{\"criteria\":[{\"type\":\"hqlevel\",\"operator\":\">=\",\"value\":2}]}"));
			// The same Criteria object fails here and passes after login, when [[hqlevel]] reads
			// 2, so IsMet checks the current HQ level on each call.
			Assert.False(hq.IsMet());

			ClientManager.client.Send(new RegisterRequest("Commander", SessionHandler.clientId));
			Assert.True(EngineLoop.RunUntil(() => ClientManager.client.isLoggedIn, 10));
			Assert.Equal("50", ReflectiveStrings.Replace("[[gold]]"));
			Assert.Equal("Commander 2", ReflectiveStrings.Replace("[[username]] [[hqlevel]]"));
			Assert.True(hq.IsMet());

			UnityEngine.Object.Destroy(scene);
			UnityEngine.Object.Destroy(dispatcher.gameObject);
			UnityEngine.Object.Destroy(GameObject.Find("ClientManager"));
		}
	}
}
