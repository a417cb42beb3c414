/*
 * xUnit checks of the scripts, run against the Engine class. Each test builds named objects,
 * passes quarter seconds with Engine.Step or Run, and drives triggers and collisions through
 * SendMessage. Where a test steps once before its first call, that step is what delivers Awake and
 * Start, because Engine runs them only on the step after AddComponent. The helpers make
 * components, a zone whose three triggers share one action, and players on layer 8.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The stand-in's scene and clock are shared: every object gets its own name, and times are relative.
public class Tests
{
    static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Fractions round up to whole quarter steps: Run(0.75) takes 3 steps and Run(1.75) takes 7.
    /// </summary>
    static void Run(float seconds)
    {
        for (int i = 0; i < seconds * 4; i++)
            Engine.Step(0.25f);
    }

    /// <summary>
    /// All three triggers get the same settings and the same action, so the counter counts firings
    /// of any of them.
    /// </summary>
    static MapEvent Zone(string name, MapEvent.EventRepeatType repeat, float useDelay, float invokeDelay, UnityAction action)
    {
        MapEvent zone = Make<MapEvent>(name);
        zone.triggerMask = 1 << 8;
        // Each call builds a new trigger, so the three triggers keep separate states.
        MapEvent.MapEventTrigger Trigger()
        {
            var trigger = new MapEvent.MapEventTrigger { repeatType = repeat, useDelay = useDelay, currentEventState = MapEvent.EventState.ready_to_use };
            trigger.triggerEvent = new MapEvent.MapEventAction { invokeDelay = invokeDelay, actionEvent = new UnityEvent() };
            trigger.triggerEvent.actionEvent.AddListener(action);
            return trigger;
        }
        zone.triggerEnterEvent = Trigger();
        zone.triggerStayEvent = Trigger();
        zone.triggerExitEvent = Trigger();
        return zone;
    }

    /// <summary>
    /// Layer 8 sets bit 256, the only bit that the zones' mask 1 &lt;&lt; 8 accepts.
    /// </summary>
    static Collider Player(string name, int layer = 8)
    {
        Collider player = Make<Collider>(name);
        player.gameObject.layer = layer;
        return player;
    }

    /// <summary>
    /// A layer-3 collider is ignored, a second enter on a once trigger adds nothing, and
    /// OnLevelRestart re-arms the trigger; with invokeDelay 0 the count rises without any Step.
    /// </summary>
    [Fact]
    public void ZoneFiresForMaskLayersOnceUntilRestart()
    {
        int fired = 0;
        MapEvent zone = Zone("onceZone", MapEvent.EventRepeatType.once, 0, 0, () => fired++);
        zone.gameObject.SendMessage("OnTriggerEnter", Player("onceOther", 3));
        Assert.Equal(0, fired);
        Collider player = Player("oncePlayer");
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal(1, fired);
        zone.OnLevelRestart();
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        Assert.Equal(2, fired);
    }

    /// <summary>
    /// With useDelay 1, the count is still 1 after exactly one second, which is four steps; the
    /// next stay fires at 1.25 s.
    /// </summary>
    [Fact]
    public void MultipleZoneFiresAgainAfterUseDelay()
    {
        int fired = 0;
        MapEvent zone = Zone("multipleZone", MapEvent.EventRepeatType.multiple, 1, 0, () => fired++);
        Collider player = Player("multiplePlayer");
        zone.gameObject.SendMessage("OnTriggerStay", player);
        Run(1);
        zone.gameObject.SendMessage("OnTriggerStay", player);
        Assert.Equal(1, fired);
        Run(0.25f);
        zone.gameObject.SendMessage("OnTriggerStay", player);
        Assert.Equal(2, fired);
    }

    /// <summary>
    /// With invokeDelay 1 there is nothing at 0.75 s and one call at 1 s, so the exit sent while
    /// the enter's action waited had added no call by then.
    /// </summary>
    [Fact]
    public void DelayedActionRunsLaterAndBlocksOtherTriggers()
    {
        int fired = 0;
        MapEvent zone = Zone("delayZone", MapEvent.EventRepeatType.multiple, 0, 1, () => fired++);
        Collider player = Player("delayPlayer");
        zone.gameObject.SendMessage("OnTriggerEnter", player);
        zone.gameObject.SendMessage("OnTriggerExit", player);
        Run(0.75f);
        Assert.Equal(0, fired);
        Run(0.25f);
        Assert.Equal(1, fired);
    }

    /// <summary>
    /// A size of (1, 4) scaled by (2, 1) gives extents (1, 2), so around (10, 0, 0) the rectangle
    /// spans x from 9 to 11 and y from −2 to 2. It is drawn clockwise from the lower-left corner.
    /// The lines list is cleared first because it keeps earlier draws.
    /// </summary>
    [Fact]
    public void ZoneOutlineDrawsTheBoxRectangle()
    {
        MapEvent zone = Make<MapEvent>("outlineZone");
        BoxCollider box = zone.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(1, 4, 1);
        zone.transform.localScale = new Vector3(2, 1, 1);
        zone.transform.localPosition = new Vector3(10, 0, 0);
        zone.triggerCollider = box;
        Gizmos.lines.Clear();
        zone.gameObject.SendMessage("OnDrawGizmos");
        Assert.Equal("(9.00, -2.00, 0.00)(9.00, 2.00, 0.00) (9.00, 2.00, 0.00)(11.00, 2.00, 0.00) (11.00, 2.00, 0.00)(11.00, -2.00, 0.00) (11.00, -2.00, 0.00)(9.00, -2.00, 0.00)",
            string.Join(" ", Gizmos.lines.Select(line => $"{line.from}{line.to}")));
    }

    /// <summary>
    /// Timeline from the hit: motor off at 0.5 s; on at 0.75 s with 1750 and −450; at 2.5 s, 437.5
    /// and 112.5, a quarter of 1750 and −0.25 × −450. The second hit lands mid-cycle, yet by 3.25 s
    /// both the motor and activated are false, so no new cycle began.
    /// </summary>
    [Fact]
    public void SpringRunsOneCycleAndIgnoresHitsDuringIt()
    {
        Ressort ressort = Make<Ressort>("springRoot");
        HingeJoint joint = ressort.platformJoint = Make<HingeJoint>("springJoint");
        RessortPlatform platform = Make<RessortPlatform>("springPlatform");
        platform.ressortRoot = ressort;
        platform.playerMask = 1 << 8;
        Collision hit = new Collision { gameObject = Player("springPlayer").gameObject };
        platform.gameObject.SendMessage("OnCollisionEnter", hit);
        Run(0.5f);
        Assert.False(joint.useMotor);
        Run(0.25f);
        Assert.True(joint.useMotor);
        Assert.Equal((1750f, -450f), (joint.motor.force, joint.motor.targetVelocity));
        Run(1.75f);
        Assert.Equal((437.5f, 112.5f), (joint.motor.force, joint.motor.targetVelocity));
        platform.gameObject.SendMessage("OnCollisionEnter", hit);
        Run(0.75f);
        Assert.False(joint.useMotor);
        Assert.False(ressort.activated);
    }

    /// <summary>
    /// After the first step, the razor colliders ignore each other. The angle 7.2 is 180 ×
    /// Time.fixedDeltaTime (0.02) × 2 steps, with one FixedUpdate per step; using deltaTime 0.25
    /// would give 90. After StopUse, a further step leaves the angle at 7.2.
    /// </summary>
    [Fact]
    public void BladeTurnsAroundZWhileInUse()
    {
        RotatingBlade blade = Make<RotatingBlade>("blade");
        Collider razorA = Make<Collider>("razorA"), razorB = Make<Collider>("razorB");
        Rigidbody razor = Make<Rigidbody>("razorBody");
        blade.razorsColliders = new[] { razorA, razorB };
        blade.razorsRb = new[] { razor };
        blade.rotationSpeed = 180;
        Engine.Step(0.25f);
        Assert.True(Physics.GetIgnoreCollision(razorA, razorB));
        blade.StartUse();
        Engine.Step(0.25f);
        Engine.Step(0.25f);
        Assert.Equal(7.2f, razor.rotation.eulerAngles.z, 3);
        blade.StopUse();
        Engine.Step(0.25f);
        Assert.Equal(7.2f, razor.rotation.eulerAngles.z, 3);
    }

    /// <summary>
    /// ActivateArrow toggles the arrow object's active flag, and direction (0, 3, 0), straight up,
    /// gives z = 90 degrees.
    /// </summary>
    [Fact]
    public void ArrowShowsMovesAndTurns()
    {
        RunJumpDirectionArrow arrow = Make<RunJumpDirectionArrow>("arrowRoot");
        arrow.arrowObject = new GameObject("arrow").transform;
        arrow.ActivateArrow(false);
        Assert.False(arrow.arrowObject.gameObject.activeSelf);
        arrow.ActivateArrow(true);
        Assert.True(arrow.arrowObject.gameObject.activeSelf);
        arrow.SetArrowPosition(new Vector3(1, 2, 0));
        Assert.Equal("(1.00, 2.00, 0.00)", arrow.arrowObject.position.ToString());
        arrow.SetArrowDirection(new Vector3(0, 3, 0));
        Assert.Equal(90, arrow.arrowObject.rotation.eulerAngles.z, 3);
    }

    /// <summary>
    /// The piece is listed twice, yet onActivateEvent fires once; LevelReset brings back the pose
    /// held before activation, (1, 2, 0) with rotation 0, and sets isKinematic to true.
    /// </summary>
    [Fact]
    public void SwingsActivateAndResetToStartPoses()
    {
        Swings swings = Make<Swings>("swings");
        Rigidbody piece = Make<Rigidbody>("swingPiece");
        piece.isKinematic = true;
        piece.transform.localPosition = new Vector3(1, 2, 0);
        swings.swingsPieces = new[] { piece, piece };
        int activated = 0;
        swings.onActivateEvent = new UnityEvent();
        swings.onActivateEvent.AddListener(() => activated++);
        Engine.Step(0.25f);
        swings.ActivateSwings(true);
        Assert.False(piece.isKinematic);
        Assert.Equal(1, activated);
        piece.transform.localPosition = new Vector3(5, 5, 0);
        piece.transform.localRotation = Quaternion.Euler(0, 0, 30);
        swings.LevelReset();
        Assert.True(piece.isKinematic);
        Assert.Equal("(1.00, 2.00, 0.00)", piece.transform.localPosition.ToString());
        Assert.Equal(0, piece.transform.localRotation.eulerAngles.z, 3);
    }

    /// <summary>
    /// After the swings' call, the size is 20 by 2 s, still 20 at 7 s, and back to its starting 5
    /// at 9 s; the last step shows plain following at (3, 0, 0) + (0, 1, −10).
    /// </summary>
    [Fact]
    public void WideCameraViewReachesTwentyHoldsAndReturns()
    {
        Transform player = new GameObject("cameraPlayer").transform;
        Camera cam = Make<Camera>("camera");
        CameraFollow follow = cam.gameObject.AddComponent<CameraFollow>();
        follow.target = player;
        follow.followOffset = new Vector3(0, 1, -10);
        Swings swings = Make<Swings>("cameraSwings");
        swings.swingsPieces = new Rigidbody[0];
        Engine.Step(0.25f);
        swings.ActivateCameraViewOnParkourLevel9();
        Run(2);
        Assert.Equal(20, cam.orthographicSize);
        Run(5);
        Assert.Equal(20, cam.orthographicSize);
        Run(2);
        Assert.Equal(5, cam.orthographicSize);
        player.position = new Vector3(3, 0, 0);
        Engine.Step(0.25f);
        Assert.Equal("(3.00, 1.00, -10.00)", cam.transform.position.ToString());
    }

    /// <summary>
    /// The item takes the limb named bone_1 as its parent, keeps the given local values exactly,
    /// and the limb's renderer is disabled.
    /// </summary>
    [Fact]
    public void SkinItemGoesOnItsLimb()
    {
        SpriteRenderer limb = Make<SpriteRenderer>("bone_1");
        SpriteRenderer item = Make<SpriteRenderer>("skinItem");
        Sprite sprite = new Sprite();
        new SkinItemInstance { gameObject = item.gameObject }.ApplySkin(new SkinItem
        {
            parentLimbName = "bone_1", localPosition = new Vector3(0, 1, 0), localRotation = Quaternion.Euler(0, 0, 45),
            localScale = new Vector3(2, 2, 1), sprite = sprite, color = Color.green, sortingOrder = 3
        });
        Assert.Same(limb.transform, item.transform.parent);
        Assert.Equal("(0.00, 1.00, 0.00) (2.00, 2.00, 1.00)", $"{item.transform.localPosition} {item.transform.localScale}");
        Assert.Equal(45, item.transform.localRotation.eulerAngles.z, 3);
        Assert.Equal((sprite, Color.green, 3), (item.sprite, item.color, item.sortingOrder));
        Assert.False(limb.enabled);
    }

    /// <summary>
    /// Invariant culture makes the two-decimal text "1.50" use a dot; the setting stays in place
    /// for the rest of the thread.
    /// </summary>
    [Fact]
    public void PropertyDisplayerShowsWritesAndHides()
    {
        var property = new OutfitSerializableFloatProperty("speed", 1.5f);
        OutfitTextPropertyDisplayer displayer = Make<OutfitTextPropertyDisplayer>("speedDisplayer");
        displayer.propertyName = "speed";
        Text text = displayer.propertyValueText = Make<Text>("speedText");
        Image icon = displayer.propertyIcon = Make<Image>("speedIcon");
        Assert.Equal(property.GetPropertyName(), displayer.PropertyName());
        displayer.ShowProperty(true);
        Assert.True(text.enabled && icon.enabled);
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        displayer.SetPropertyValue(property.GetValue());
        Assert.Equal("1.50", text.text);
        displayer.ShowProperty(false);
        Assert.False(text.enabled || icon.enabled);
    }

    /// <summary>
    /// SetValueHard(0.5) turns the width of 200 into 100 at once and keeps the height.
    /// SetValue(0.2) is between 40 and 100 after one step, within 38 to 42 two seconds later, and
    /// then unchanged. A value of 1.4 is clamped to 1. Easing down to 0 disables the image;
    /// SetValue(1) shows it again, and SetValueHard(1) shows it at once.
    /// </summary>
    [Fact]
    public void HealthbarScalesWidthEasesAndHidesWhenEmpty()
    {
        UIHealthbar bar = Make<UIHealthbar>("healthbar");
        RectTransform strip = bar.healthbarStrip = new GameObject("healthStrip").AddComponent<RectTransform>();
        strip.sizeDelta = new Vector2(200, 20);
        Image image = strip.gameObject.AddComponent<Image>();
        Engine.Step(0.25f);
        bar.SetValueHard(0.5f);
        Assert.Equal((100f, 20f), (strip.sizeDelta.x, strip.sizeDelta.y));
        bar.SetValue(0.2f);
        Engine.Step(0.25f);
        Assert.InRange(strip.sizeDelta.x, 40.01f, 99.99f);
        Assert.Equal(20, strip.sizeDelta.y);
        Run(2);
        float width = strip.sizeDelta.x;
        Assert.InRange(width, 38, 42);
        Run(1);
        Assert.Equal(width, strip.sizeDelta.x);
        bar.SetValue(1.4f);
        Assert.Equal(1, bar.targetValue);
        bar.SetValue(0);
        Run(2);
        Assert.False(image.enabled);
        bar.SetValue(1);
        Run(2);
        Assert.True(image.enabled);
        bar.SetValue(0);
        Run(2);
        bar.SetValueHard(1);
        Assert.True(image.enabled);
    }
}
