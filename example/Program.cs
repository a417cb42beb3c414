// Plays the host (Unity) over one small scene of the project's classes, printing what each call did.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static System.Console;

// Builds every object and wires its fields by hand before calling Engine.Step. That first step
// gives all of them Awake and Start at once, so values set earlier, such as the swing's pose and
// the strip's width, are in place when those run. The trigger zone is then driven with SendMessage
// calls, and time advances in quarter-second steps through Run. Each phase prints the state it
// changed. The zone's enter and exit actions call into the swings, so the swing and camera prints
// depend on that wiring.
GameObject player = new GameObject("player") { layer = 8 };
SpriteRenderer limb = Make<SpriteRenderer>("bone_1");
limb.transform.SetParent(player.transform);
Camera cam = Make<Camera>("camera");
CameraFollow follow = cam.gameObject.AddComponent<CameraFollow>();
follow.target = player.transform;
follow.followOffset = new Vector3(0, 1, -10);

Swings swings = Make<Swings>("swings");
Rigidbody piece = Make<Rigidbody>("swingPiece");
piece.isKinematic = true;
piece.transform.localPosition = new Vector3(4, 2, 0);
swings.swingsPieces = new[] { piece };

MapEvent zone = Make<MapEvent>("zone");
BoxCollider box = zone.gameObject.AddComponent<BoxCollider>();
box.size = new Vector3(4, 2, 1);
zone.triggerCollider = box;
// Bit 8, value 256, matches the player's layer 8; the test's layer-3 collider shows that other
// layers are ignored.
zone.triggerMask = 1 << 8;
zone.triggerEnterEvent = Trigger(0, () => swings.ActivateSwings(true));
zone.triggerStayEvent = new MapEvent.MapEventTrigger();
// One second after the exit, the swings' call widens the camera view, which the size loop below
// records.
zone.triggerExitEvent = Trigger(1, swings.ActivateCameraViewOnParkourLevel9);

RotatingBlade blade = Make<RotatingBlade>("blade");
blade.razorsColliders = new[] { Make<Collider>("razor") };
blade.razorsRb = new[] { blade.razorsColliders[0].gameObject.AddComponent<Rigidbody>() };
blade.rotationSpeed = 90;

Ressort ressort = Make<Ressort>("ressort");
ressort.platformJoint = Make<HingeJoint>("hinge");
RessortPlatform platform = Make<RessortPlatform>("platform");
platform.ressortRoot = ressort;
platform.playerMask = 1 << 8;

RunJumpDirectionArrow arrow = Make<RunJumpDirectionArrow>("arrowRoot");
arrow.arrowObject = new GameObject("arrow").transform;

UIHealthbar healthbar = Make<UIHealthbar>("healthbar");
healthbar.healthbarStrip = new GameObject("strip").AddComponent<RectTransform>();
// The width is set before the first Engine.Step; in the healthbar test, that full width of 200 is
// what SetValueHard(0.5) halves to 100.
healthbar.healthbarStrip.sizeDelta = new Vector2(200, 20);
healthbar.healthbarStrip.gameObject.AddComponent<Image>();

OutfitTextPropertyDisplayer displayer = Make<OutfitTextPropertyDisplayer>("speedDisplayer");
displayer.propertyName = "speed";
displayer.propertyValueText = Make<Text>("speedText");
displayer.propertyIcon = Make<Image>("speedIcon");
OutfitSerializableFloatProperty speed = new OutfitSerializableFloatProperty("speed", 1.25f);

SkinItemInstance hat = new SkinItemInstance { gameObject = Make<SpriteRenderer>("hat").gameObject };
SkinOutfit outfit = new SkinOutfit { skinName = "cap", items = new[] { new SkinItem { parentLimbName = "bone_1",
    localPosition = new Vector3(0, 0.5f, 0), localRotation = Quaternion.Euler(0, 0, 15), localScale = new Vector3(1, 1, 1),
    sprite = new Sprite { name = "cap_hat" }, color = Color.green, sortingOrder = 2 } } };

// This step delivers Awake and Start to every behaviour made so far, so CameraFollow has its
// camera before its first LateUpdate.
Engine.Step(0.25f);
Collider body = player.AddComponent<Collider>();
zone.gameObject.SendMessage("OnTriggerEnter", body);
WriteLine($"enter zone: swing kinematic {piece.isKinematic}");
zone.gameObject.SendMessage("OnTriggerStay", body);
zone.gameObject.SendMessage("OnTriggerExit", body);
string sizes = "";
// Twelve one-second runs cover the exit's one-second delay, the widening to 20, the hold and the
// return to 5 that the camera test times.
for (int i = 0; i < 12; i++)
{
    Run(1);
    sizes += $" {cam.orthographicSize:0.#}";
}
WriteLine($"exit zone, camera size each second:{sizes}; camera at {cam.transform.position}");
piece.transform.localPosition = new Vector3(6, -1, 0);
// LevelReset brings back the pose set before activation, (4, 2, 0), and makes the piece kinematic
// again.
swings.LevelReset();
WriteLine($"LevelReset: swing kinematic {piece.isKinematic} at {piece.transform.localPosition}");
// OnLevelRestart re-arms the zone, so the enter action fires again.
zone.OnLevelRestart();
zone.gameObject.SendMessage("OnTriggerEnter", body);
WriteLine($"OnLevelRestart, enter again: swing kinematic {piece.isKinematic}");

blade.StartUse();
// 90 × 0.02 × 4 steps equals the blade test's 180 × 0.02 × 2, which is 7.2 degrees.
Run(1);
WriteLine($"blade in use 4 fixed steps: angle {blade.razorsRb[0].rotation.eulerAngles.z:0.#}");

platform.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = player });
// Runs of 3, 6 and 4 quarter steps read the spring at 0.75 s, 2.25 s and 3.25 s after the hit; the
// spring test expects force 1750 and velocity −450 at 0.75 s, and the motor off at 3.25 s.
foreach (float wait in new[] { 0.75f, 1.5f, 1 })
{
    Run(wait);
    JointMotor motor = ressort.platformJoint.motor;
    WriteLine($"spring after {wait} s: force {motor.force}, velocity {motor.targetVelocity}, motor {ressort.platformJoint.useMotor}");
}

arrow.ActivateArrow(true);
arrow.SetArrowPosition(new Vector3(2, 1, 0));
arrow.SetArrowDirection(new Vector3(1, 1, 0));
WriteLine($"arrow: active {arrow.arrowObject.gameObject.activeSelf} at {arrow.arrowObject.position}, rotation {arrow.arrowObject.rotation.eulerAngles}");

// The strip heads for 0.3 × 200 = 60 wide and keeps its height of 20; SetValue eases, so one
// second in it may still be short of 60.
healthbar.SetValue(0.3f);
Run(1);
WriteLine($"healthbar SetValue(0.3): size {healthbar.healthbarStrip.sizeDelta.x:0.#} x {healthbar.healthbarStrip.sizeDelta.y}");

displayer.ShowProperty(displayer.PropertyName() == speed.GetPropertyName());
displayer.SetPropertyValue(speed.GetValue());
WriteLine($"property {speed.GetPropertyName()}: \"{displayer.propertyValueText.text}\" shown {displayer.propertyValueText.enabled}");

// The hat goes under the object named bone_1 with the item's local pose, and the skin test shows
// that limb's renderer is then disabled.
hat.ApplySkin(outfit.items[0]);
Transform hatTransform = hat.gameObject.transform;
WriteLine($"skin: on {hatTransform.parent.gameObject.name} at {hatTransform.localPosition}, rotation {hatTransform.localRotation.eulerAngles}, sprite {hat.gameObject.GetComponent<SpriteRenderer>().sprite.name}, limb shown {limb.enabled}");

zone.gameObject.SendMessage("OnDrawGizmos");
// A 4 × 2 box at the origin has extents 2 and 1, so the lines start at (−2, −1), (−2, 1), (2, 1)
// and (2, −1), in the outline test's order.
WriteLine("zone outline corners: " + string.Join(" ", Gizmos.lines.Select(line => line.from)));

static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

static void Run(float seconds)
{
    // A part step rounds up: Run(0.3) loops while i < 1.2 and takes two steps, which is 0.5 s.
    for (int i = 0; i < seconds * 4; i++)
        Engine.Step(0.25f);
}

static MapEvent.MapEventTrigger Trigger(float delay, UnityAction action)
{
    MapEvent.MapEventTrigger trigger = new MapEvent.MapEventTrigger { currentEventState = MapEvent.EventState.ready_to_use };
    trigger.triggerEvent = new MapEvent.MapEventAction { invokeDelay = delay, actionEvent = new UnityEvent() };
    trigger.triggerEvent.actionEvent.AddListener(action);
    return trigger;
}
