/*
 * Tests toolkit parts on their own: two tweens stepped frame by frame, a concave sprite mesh
 * checked point by point against its outline, mouse clicks on an InputElement and the fitting
 * camera's width. Cross, Inside and InOutline are plain 2D geometry helpers for the mesh test and
 * ignore z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Windows;
using Xunit;

public class ToolkitTests {
	[Fact]
	public void TweensRunAfterTheirDelayThroughTheEasedMidpointAndCompleteOnce() {
		var go = new GameObject("Tweened");
		var move = go.AddComponent<DMoveTween>();
		move.moveTo(new Vector3(10, 0, 0));
		move.easing = DTween.Easing.EASEOUTSINE;
		move.delay = 0.5f;
		move.duration = 1f;
		var scale = go.AddComponent<DScaleTween>();
		scale.scaleTo(new Vector3(3, 3, 3));
		scale.easing = DTween.Easing.EASEOUTBACK;
		scale.delay = 0.5f;
		scale.duration = 1f;
		int moved = 0, scaled = 0;
		move.onComplete += () => moved++;
		scale.onComplete += () => scaled++;

		// Two 0.25 s frames only use up the 0.5 s delay, so position and scale stay at their start
		// values.
		EngineLoop.RunFrame(0.25f);
		EngineLoop.RunFrame(0.25f);
		Assert.Equal(0f, go.transform.localPosition.x);
		Assert.Equal(1f, go.transform.localScale.x);

		EngineLoop.RunFrame(0.25f);
		EngineLoop.RunFrame(0.25f);
		// Half way through the 1 s duration EaseOutSine gives sin(0.5 × π/2) ≈ 0.7071, so x ≈
		// 7.071, while EaseOutBack gives about 1.0877 and overshoots: scale ≈ 1 + 2 × 1.0877 ≈
		// 3.175.
		Assert.Equal(10 * Math.Sin(Math.PI / 4), go.transform.localPosition.x, 3);
		Assert.Equal(1 + 2 * 1.0877, go.transform.localScale.x, 3);
		Assert.Equal(0, moved + scaled);

		// Three more frames run 0.25 s past the end; the tweens land exactly on their targets,
		// fire onComplete once each and leave no DTween component behind.
		EngineLoop.RunFrame(0.25f);
		EngineLoop.RunFrame(0.25f);
		EngineLoop.RunFrame(0.25f);
		Assert.Equal(new Vector3(10, 0, 0), go.transform.localPosition);
		Assert.Equal(new Vector3(3, 3, 3), go.transform.localScale);
		Assert.Equal(1, moved);
		Assert.Equal(1, scaled);
		Assert.Null(go.GetComponent<DTween>());
		UnityEngine.Object.Destroy(go);
	}

	[Fact]
	public void AConcaveSpriteMeshCoversItsOutlineExactlyOnce() {
		// A U: two arms over a notch from x 0.4 to 0.6 down to y 0.3.
		var data = new ComplexSpriteData();
		data.texture = new Texture2D(100, 100);
		data.points = new[] {
			new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0.6f, 1),
			new Vector2(0.6f, 0.3f), new Vector2(0.4f, 0.3f), new Vector2(0.4f, 1), new Vector2(0, 1)
		};
		var mesh = data.Generate();
		var v = mesh.vertices;
		var t = mesh.triangles;
		// A simple polygon of n points splits into n − 2 triangles: 8 points give 6 triangles, 18
		// indices.
		Assert.Equal((data.points.Length - 2) * 3, t.Length);

		for (int i = 0; i < 40; i++) {
			for (int j = 0; j < 40; j++) {
				// Points of the mesh, 0.12 units a side, off any edge or diagonal of the outline.
				var p = new Vector2(((i + 0.31f) / 40 - 0.5f) * 0.12f, ((j + 0.67f) / 40 - 0.5f) * 0.12f);
				int covered = 0;
				for (int k = 0; k < t.Length; k += 3) {
					if (Inside(p, v[t[k]], v[t[k + 1]], v[t[k + 2]])) covered++;
				}
				// Every point inside the outline must lie in exactly one triangle and every point
				// outside in none, which rules out gaps and overlaps; the mesh vertices serve as
				// the outline, so they must keep the points' order.
				Assert.Equal(InOutline(p, v) ? 1 : 0, covered);
			}
		}
	}

	/// <summary>
	/// Twice the signed area of triangle a, b, p: positive when p lies left of the line from a to
	/// b, negative when right, zero on it.
	/// </summary>
	static float Cross(Vector3 a, Vector3 b, Vector3 p) {
		return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
	}

	/// <summary>
	/// All three signs must agree and be nonzero, so winding does not matter and a point on an edge
	/// counts as outside.
	/// </summary>
	static bool Inside(Vector3 p, Vector3 a, Vector3 b, Vector3 c) {
		float x = Cross(a, b, p), y = Cross(b, c, p), z = Cross(c, a, p);
		return (x > 0 && y > 0 && z > 0) || (x < 0 && y < 0 && z < 0);
	}

	static bool InOutline(Vector2 p, Vector3[] outline) {
		bool inside = false;
		// Even-odd ray cast toward +x: j trails i, so every edge, the closing one included, is
		// tested once, and the y check passes only for edges crossing p's height, so the division
		// never meets equal y values.
		for (int i = 0, j = outline.Length - 1; i < outline.Length; j = i++) {
			if ((outline[i].y > p.y) != (outline[j].y > p.y)
				&& p.x < outline[j].x + (p.y - outline[j].y) * (outline[i].x - outline[j].x) / (outline[i].y - outline[j].y)) {
				inside = !inside;
			}
		}
		return inside;
	}

	/// <summary>
	/// A button 2 units square, 128 pixels, in the middle of the input camera's view.
	/// </summary>
	[Fact]
	public void TheMouseClicksTheButtonUnderItUnlessDraggedOrCancelled() {
		using (var game = new GameFixture()) {
			game.Register();
			var camera = GameFixture.InputCamera();
			var button = new GameObject("button").AddComponent<InputElement>();
			button.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0);
			button.transform.parent = camera.transform;
			var actions = new List<InputElement.InputAction>();
			int clicks = 0;
			button.inputAction += (element, action, input) => actions.Add(action);
			button.clickAction += (element, input) => clicks++;
			var middle = new Vector3(480, 320, 0);

			GameFixture.Mouse(middle, true);
			GameFixture.Mouse(middle, false);
			Assert.Equal(1, clicks);
			// A press and release at one spot gives DOWN, MOVE, UP and exactly one click.
			Assert.Equal(new[] { InputElement.InputAction.DOWN, InputElement.InputAction.MOVE, InputElement.InputAction.UP }, actions);

			// 40 pixels is past the click distance, though still over the button.
			GameFixture.Mouse(middle, true);
			GameFixture.Mouse(middle + new Vector3(40, 0, 0), true);
			GameFixture.Mouse(middle + new Vector3(40, 0, 0), false);
			// The 40 pixel move ends in UP with no second click.
			Assert.Equal((1, InputElement.InputAction.UP), (clicks, actions.Last()));

			bool loaded = false;
			GameFixture.Mouse(middle, true);
			LoadingWindow.Show(() => loaded = true);
			// Showing the loading window while the button is held cancels the press, so the
			// release after it adds no click and no further action.
			Assert.Equal(InputElement.InputAction.CANCELLED, actions.Last());
			GameFixture.Mouse(middle, false);
			Assert.Equal((1, InputElement.InputAction.CANCELLED), (clicks, actions.Last()));
			GameFixture.LoadScene<LoadingWindow>();
			Assert.True(EngineLoop.RunUntil(() => loaded, 5));
			LoadingWindow.Hide();
		}
	}

	[Fact]
	public void TheCameraFitsTheScreenRatio() {
		var go = new GameObject("Camera");
		go.AddComponent<Camera>().orthographic = true;
		var fit = go.AddComponent<ScreenRelativeCamera>();
		// The width is the 960 by 640 screen ratio times the view height, twice the orthographic
		// size: a size of 5 would give 1.5 × 10 = 15.
		Assert.Equal(960f / 640 * 2 * fit.defaultOrthographicSize, fit.newWidth, 3);
		UnityEngine.Object.Destroy(go);
	}
}
