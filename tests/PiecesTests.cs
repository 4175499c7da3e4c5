/*
 * Runs the course pieces, the carousel menu and the water scripts in small hand-built scenes,
 * without loading a course. The helpers Zone and Body make a trigger sphere holding a component
 * and a small rigid body placed inside it. Carousel builds a 100-wide view over five buttons and
 * returns it after one frame, and DragTo fakes a drag followed by a release. Each test then runs
 * frames and compares velocities, positions, rotations or shader keywords with values worked from
 * the settings it chose.
 */
using System;
using System.Linq;
using GartaVel;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Water;
using Xunit;

/// <summary>Scripts the host runs on their own: course pieces, the carousel menu and water.</summary>
public class PiecesTests : WorldTest {

	/// <summary>
	/// Names the object after its component type, places it at `at` and gives it a trigger sphere
	/// of the given radius. The component is added last, so it starts with the trigger already in
	/// place.
	/// </summary>
	static T Zone<T> (Vector3 at, float radius = 1f) where T : MonoBehaviour, new() {
		GameObject zone = new GameObject(typeof(T).Name);
		zone.transform.position = at;
		SphereCollider trigger = zone.AddComponent<SphereCollider>();
		trigger.isTrigger = true;
		trigger.radius = radius;
		return zone.AddComponent<T>();
	}

	/// <summary>
	/// Gives the body a 0.1-radius collider so that it overlaps any zone it is placed in.
	/// </summary>
	static Rigidbody Body (Vector3 at, float mass = 1f) {
		GameObject body = new GameObject("Body");
		body.transform.position = at;
		body.AddComponent<SphereCollider>().radius = 0.1f;
		Rigidbody rb = body.AddComponent<Rigidbody>();
		rb.mass = mass;
		return rb;
	}

	[Fact]
	public void WindPushesAlongItsIndicatorOnlyWhileTheBodyIsInside () {
		Wind wind = Zone<Wind>(Vector3.zero);
		wind.windIndicator = new GameObject("Indicator");
		// A 90° yaw turns the indicator's forward into +x. Four frames inside the zone give a
		// velocity of 0.4 along +x.
		wind.windIndicator.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		wind.windPower = 10f;
		Rigidbody body = Body(Vector3.zero);
		Host.RunFrames(4);
		Assert.True(body.velocity == new Vector3(0.4f, 0f, 0f));
		// At z 5 the body is outside the radius-1 zone, so after one frame to register the exit,
		// its velocity stays the same.
		body.transform.position = new Vector3(0f, 0f, 5f);
		Host.RunFrame();
		Vector3 left = body.velocity;
		Host.RunFrames(3);
		Assert.True(body.velocity == left);
	}

	[Fact]
	public void AJumperKicksUpwardByItsPowerOverMass () {
		Zone<Jumper>(Vector3.zero).jumpPower = 6f;
		Rigidbody body = Body(Vector3.zero, 2f);
		Host.RunFrames(2);
		// A jump power of 6 on a body of mass 2 gives a velocity of 3 straight up.
		Assert.True(body.velocity == new Vector3(0f, 3f, 0f));
	}

	[Fact]
	public void APortalSendsTheBodyToItsFirstExitOrATaggedOne () {
		portal gate = Zone<portal>(Vector3.zero);
		GameObject first = new GameObject("Exit A");
		first.transform.position = new Vector3(10f, 0f, 0f);
		first.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
		gate.portalExits = new[] { first, new GameObject("Exit B") };
		gate.portalSpeed = 4f;
		Rigidbody body = Body(Vector3.zero);
		body.velocity = new Vector3(0f, 0f, 5f);
		Host.RunFrame();
		// The body is placed at the first exit, 0.2 above it. On the next frame it gets
		// portalSpeed along that exit's forward, which the 90° yaw makes +x.
		Assert.True(body.transform.position == new Vector3(10f, 0.2f, 0f));
		Host.RunFrame();
		Assert.True(body.velocity == new Vector3(4f, 0f, 0f));

		// With no exits listed, the object tagged "portalexit" is used, and its unrotated forward
		// gives a velocity of 4 along +z.
		gate.portalExits = new GameObject[0];
		GameObject tagged = new GameObject("Tagged exit") { tag = "portalexit" };
		tagged.transform.position = new Vector3(0f, 0f, 20f);
		body.transform.position = Vector3.zero;
		Host.RunFrame();
		Assert.True(body.transform.position == new Vector3(0f, 0.2f, 20f));
		Host.RunFrame();
		Assert.True(body.velocity == new Vector3(0f, 0f, 4f));
	}

	[Fact]
	public void ARotatingSegmentTurnsItsDegreesPerSecondEachFixedStep () {
		RotoSegment segment = new GameObject("Segment").AddComponent<RotoSegment>();
		segment.ySpeed = 90f;
		Host.RunFrames(10);
		// Ten frames at 90°/s come to 18°, which is 90 × 10 × 0.02, so each frame here counts as
		// one 0.02 s step.
		Assert.True(segment.transform.forward == Quaternion.Euler(0f, 18f, 0f) * Vector3.forward);
	}

	[Fact]
	public void ThePoleShowsTheHoleNumberAnd18OutsideOneTo18 () {
		StartCourse();
		Renderer flag = Find<Renderer>("Pole");
		Assert.Equal("number 1", flag.materials[1].mainTexture.name);
		// 20 is outside 1 to 18, so the pole's second material shows the texture for 18.
		Piece.cHole = 20;
		Host.RunFrame();
		Assert.Equal("number 18", flag.materials[1].mainTexture.name);
	}

	/// <summary>A horizontal carousel, 100 wide, over five buttons 100 apart; button 2 is marked.</summary>
	static CarouselProcessor Carousel (Action<CarouselProcessor> setUp) {
		// Everything is built in a single Host.Build call, so the caller's setUp changes the
		// carousel's options before the frame that runs its start-up, including centring on the
		// marked button.
		CarouselProcessor carousel = null;
		Host.Build(() => {
			GameObject view = new GameObject("View");
			view.AddComponent<RectTransform>().sizeDelta = new Vector2(100f, 100f);
			ScrollRect scroll = view.AddComponent<ScrollRect>();
			view.AddComponent<Mask>();
			scroll.content = new GameObject("Content").AddComponent<RectTransform>();
			scroll.content.sizeDelta = new Vector2(500f, 100f);
			scroll.content.parent = view.transform;
			for (int i = 0; i < 5; i++) {
				GameObject button = new GameObject("Button " + i);
				// The buttons sit at x = 0, 100, 200, 300 and 400 inside content that is 500 wide.
				button.AddComponent<RectTransform>().parent = scroll.content;
				button.transform.localPosition = new Vector3(100f * i, 0f, 0f);
				button.AddComponent<Button>();
				button.AddComponent<CarouselMarker>().marked = i == 2;
			}
			carousel = view.AddComponent<CarouselProcessor>();
			setUp(carousel);
		});
		Host.RunFrame();
		return carousel;
	}

	static RectTransform Content (CarouselProcessor carousel) {
		return carousel.GetComponent<ScrollRect>().content;
	}

	static string Centred (CarouselProcessor carousel) {
		// Picks the button whose world position lies within 0.01 of the view's, or null if none
		// does. SingleOrDefault throws if two buttons match.
		Button centred = Content(carousel).GetComponentsInChildren<Button>()
			.SingleOrDefault(b => (b.transform.position - carousel.transform.position).magnitude < 0.01f);
		return centred == null ? null : centred.name;
	}

	/// <summary>The host drags the content to this position and lets go, then the carousel runs on.</summary>
	static void DragTo (CarouselProcessor carousel, float x, int frames = 60) {
		// The content is moved between the start of the drag and its end, so the carousel sees one
		// frame of movement before the release.
		carousel.OnInitializePotentialDrag(new PointerEventData());
		Content(carousel).anchoredPosition = new Vector2(x, 0f);
		Host.RunFrame();
		carousel.OnEndDrag(new PointerEventData());
		Host.RunFrames(frames);
	}

	[Fact]
	public void TheCarouselCentresTheMarkedButtonThenSnapsToTheClosestAfterADrag () {
		// With reveal on, the mask is switched off while the drag lasts and back on after the
		// release.
		CarouselProcessor plain = Carousel(c => c.reveal = true);
		Assert.Equal("Button 2", Centred(plain));
		plain.OnInitializePotentialDrag(new PointerEventData());
		Assert.False(plain.GetComponent<Mask>().enabled);
		// Releasing at −255, a plain carousel snaps to button 3. With stickyFactor 2 it falls back
		// to the marked button 2, and nonStick gives button 3 again despite that factor.
		DragTo(plain, -255f);
		Assert.True(plain.GetComponent<Mask>().enabled);
		Assert.Equal("Button 3", Centred(plain));

		CarouselProcessor sticky = Carousel(c => c.stickyFactor = 2f);
		DragTo(sticky, -255f);
		Assert.Equal("Button 2", Centred(sticky));

		CarouselProcessor nonStick = Carousel(c => { c.stickyFactor = 2f; c.nonStick = true; });
		DragTo(nonStick, -255f);
		Assert.Equal("Button 3", Centred(nonStick));
	}

	[Fact]
	public void WithInertiaTheContentSlidesSlowsAndSnapsAndTakesImpulses () {
		CarouselProcessor carousel = Carousel(c => { c.inertia = true; c.inertialDamping = 3f; });
		carousel.OnInitializePotentialDrag(new PointerEventData());
		// Moving 20 per frame over five frames builds a speed, so after the release the content
		// keeps going past −300.
		for (int frame = 1; frame <= 5; frame++) {
			Content(carousel).anchoredPosition = new Vector2(-200f - 20f * frame, 0f);
			Host.RunFrame();
		}
		carousel.OnEndDrag(new PointerEventData());
		Host.RunFrame();
		Assert.True(carousel.moving);
		Assert.True(Content(carousel).anchoredPosition.x < -300f);
		// Damping lets the slide stop within 200 frames, and it snaps to button 4.
		Host.RunFrames(200);
		Assert.False(carousel.moving);
		Assert.Equal("Button 4", Centred(carousel));

		carousel.AddImpulse(new Vector2(-1f, 0f));
		Host.RunFrame();
		float x = Content(carousel).anchoredPosition.x;
		Assert.True(x > -400f);
		// After Stop, the next frame leaves the position unchanged, so the impulse's motion is
		// gone.
		carousel.Stop();
		Host.RunFrame();
		Assert.Equal(x, Content(carousel).anchoredPosition.x);
	}

	[Fact]
	public void WrappingBringsAPositionPastEitherEndBackInAndSlidingRunsOnThroughIt () {
		// Centring and snapping are off so that only wrapping changes the normalized position: 1.4
		// becomes 0.4 and −0.3 becomes 0.7.
		CarouselProcessor carousel = Carousel(c => { c.centerOnStartup = false; c.horizontalWrap = true; c.snap = false; });
		ScrollRect scroll = carousel.GetComponent<ScrollRect>();
		scroll.horizontalNormalizedPosition = 1.4f;
		Host.RunFrame();
		Assert.Equal(0.4f, scroll.horizontalNormalizedPosition, 4);
		scroll.horizontalNormalizedPosition = -0.3f;
		Host.RunFrame();
		Assert.Equal(0.7f, scroll.horizontalNormalizedPosition, 4);

		// Sliding on through a wrap slows down every frame, and an impulse just after a wrap is taken as it is.
		Host.RunFrames(2);
		carousel.inertia = true;
		carousel.inertialDamping = 3f;
		carousel.AddImpulse(new Vector2(3f, 0f));
		// moved starts at 1, the largest step a wrapped difference can give, so the first frame
		// passes the check.
		float moved = 1f;
		for (int frame = 0; frame < 30; frame++) {
			float before = scroll.horizontalNormalizedPosition;
			Host.RunFrame();
			// Adding 1 and taking % 1 measures forward motion even across a wrap. For example,
			// 0.95 followed by 0.05 gives (0.05 − 0.95 + 1) % 1 = 0.1.
			float now = (scroll.horizontalNormalizedPosition - before + 1f) % 1f;
			Assert.True(now <= moved);
			moved = now;
		}
		// 1.2 is past the end, so the wrap happens on this frame, just before the impulse is
		// added.
		scroll.horizontalNormalizedPosition = 1.2f;
		Host.RunFrame();
		carousel.AddImpulse(new Vector2(1f, 0f));
		Host.RunFrames(30);
		Assert.False(carousel.moving);
	}

	[Fact]
	public void DisplacementKeywordsFollowTheWaterAndAMeshContainerWritesBack () {
		Displace displace = null;
		// Adding both components in one build runs Displace's enabling with WaterBase already
		// present.
		Host.Build(() => {
			GameObject water = new GameObject("Water");
			water.AddComponent<WaterBase>();
			displace = water.AddComponent<Displace>();
		});
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		displace.enabled = false;
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_OFF"));
		Assert.False(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));
		// Adding a second displacement component switches the keyword back on while Displace
		// itself stays disabled.
		displace.gameObject.AddComponent<GerstnerDisplace>();
		Assert.True(Shader.IsKeywordEnabled("WATER_VERTEX_DISPLACEMENT_ON"));

		Mesh mesh = new Mesh { vertices = new[] { Vector3.zero }, normals = new[] { Vector3.forward } };
		MeshContainer container = new MeshContainer(mesh);
		container.vertices[0] = new Vector3(0f, 1f, 0f);
		container.normals[0] = Vector3.up;
		// Unity's mesh.vertices returns a copy, so this reads the mesh's own data: the container's
		// edit has not reached it until Update.
		Assert.True(mesh.vertices[0] == Vector3.zero);
		container.Update();
		Assert.True(mesh.vertices[0] == new Vector3(0f, 1f, 0f));
		Assert.True(mesh.normals[0] == Vector3.up);
	}
}
