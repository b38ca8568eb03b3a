// The host's part: plays each job once, moving bodies where physics would, and prints what the scripts computed.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

GameController game = Level.Build();
GameObject hero = Level.Hero(0), other = Level.Hero(1);
Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
// Holding S for 0.5 s plays 25 frames. The bricks are read right after that and again 2 s later.
Level.Run(0.5f, KeyCode.S);
// Find returns the first match in creation order, which is the first piece of the brick at x -1.
Rigidbody2D piece = GameObject.Find("Brick piece").GetComponent<Rigidbody2D>();
string title = $"brick shown {GameObject.Find("Brick").GetComponent<SpriteRenderer>().enabled}, piece {piece.velocity} alpha {piece.GetComponent<SpriteRenderer>().color.a:0.00}, prompt gone {GameObject.Find("Title") == null}";
Level.Run(2);
Debug.Log($"1 title: {title}, pieces gone after 2 s {GameObject.Find("Brick piece") == null}");

// D moves Hero W and LeftArrow moves Hero Arrows in the same frame. The empty frame after it shows
// the constraints with no key held.
Engine.Frame(0.02f, KeyCode.D, KeyCode.LeftArrow);
string walk = $"D {body.velocity}, LeftArrow {other.GetComponent<Rigidbody2D>().velocity}";
Engine.Frame(0.02f);
string still = body.constraints.ToString();
// The belt's top is at y 1, so a 1-high hero at y 1.5 rests on it.
Level.Put(hero, -8, 1.5f);
Engine.Frame(0.02f);
Debug.Log($"2 walk: {walk}; no key: {still}; on the belt {body.velocity}");

Level.Put(hero, 0);
Engine.Frame(0.02f, KeyCode.W);
string jump = body.velocity.ToString();
// At y 4 the hero's box spans y 3.5 to 4.5 and touches nothing. Engine never moves bodies, so the
// hero stays in the air.
Level.Put(hero, 0, 4);
body.velocity = new Vector2(0, 0);
// GetKeyDown needs the key to be up in the frame before, so this empty frame makes the next W a
// fresh press.
Engine.Frame(0.02f);
Engine.Frame(0.02f, KeyCode.W);
Debug.Log($"3 jump: W on the ground {jump}, W in the air {body.velocity}");

RelayTarget hand = GameObject.Find("Hand").GetComponent<RelayTarget>();
Rigidbody2D relay = game.relays[0].GetComponent<Rigidbody2D>();
// At x 4, Hero W stands one unit left of the relay that Build placed at x 5.
Level.Put(hero, 4);
Engine.Frame(0.02f, KeyCode.S);
string picked = hand.picked?.name;
Level.Run(0.5f);
// Positions are cast to Vector2 so that they print as coordinates.
string follow = $"{relay.position}, hand at {(Vector2)hand.transform.position}";
Engine.Frame(0.02f, KeyCode.A);
float turned = hand.transform.localPosition.x;
Engine.Frame(0.02f, KeyCode.D);
// The door plate is at x 11. Pressing S and then playing an empty frame gives a fresh press, and
// the door is read after the second frame.
Level.Put(hero, 10.5f);
Level.Run(1);
Engine.Frame(0.02f, KeyCode.S);
Engine.Frame(0.02f);
GameObject door = GameObject.Find("Door");
Debug.Log($"4 carry: S picks {picked}, at {follow}, hand turned to x {turned}; dropped on the plate: {relay.constraints}, door Pressed {door.GetComponent<Animator>().GetBool("Pressed")}, collider {door.GetComponent<BoxCollider2D>().enabled}");

// x 23 is the break plate's world position (Blocks at 22 plus 1). The broken blocks are counted
// after each of four 0.5 s runs.
Level.Put(game.relays[1], 23);
string broken = "";
for (int i = 0; i < 4; i++)
{
    Level.Run(0.5f);
    broken += GameObject.Find("Blocks").transform.GetComponentsInChildren<Destructable>().Count(d => !d.GetComponent<SpriteRenderer>().enabled) + " ";
}
Debug.Log($"5 break plate: blocks broken after each 0.5 s: {broken}");

game = Level.Build();
Level.Put(Level.Hero(0), 0);
Level.Put(game.relays[0], 2.5f);
Level.Put(game.relays[1], 5);
Level.Put(Level.Hero(1), 7.5f);
Engine.Frame(0.02f);
string chain = string.Join(" > ", game.links.Select(o => o.name)) + $", {game.current.positionCount} points";
Level.Put(Level.Hero(1), 30);
Engine.Frame(0.02f);
int cut = game.current.positionCount;
float drained = 0;
// Frames are counted in 0.02 s steps until White's Dead is on.
while (!game.white.GetComponent<Animator>().GetBool("Dead"))
{
    Engine.Frame(0.02f);
    drained += 0.02f;
}
Level.Run(1.3f);
Debug.Log($"6 current: {chain}; cut: {cut} points, Dead after {drained:0.0} s, level gone {GameObject.Find("Hero W") == null}, scene {SceneManager.GetActiveScene().name}");

game = Level.Build();
Level.Put(Level.Hero(0), -13);
Engine.Frame(0.02f);
bool dead = game.white.GetComponent<Animator>().GetBool("Dead");
Level.Run(1.3f);
Debug.Log($"7 trap: Dead {dead}, level gone {GameObject.Find("Hero W") == null}, scene {SceneManager.GetActiveScene().name}");

game = Level.Build();
Level.Put(Level.Hero(0), 16);
Level.Put(Level.Hero(1), 18);
Level.Run(1.3f);
Debug.Log($"8 portals: arrived {game.arrivedCnt}, level {game.level}, scene {SceneManager.GetActiveScene().name}");

Level.Build();
// Hero W stays at x 0 while Hero Arrows moves to x 12, and the camera is read 3 s later.
Level.Put(Level.Hero(1), 12);
Level.Run(3);
GameObject camera = GameObject.Find("Main Camera");
Debug.Log($"9 camera: heroes at x 0 and 12, at {(Vector2)camera.transform.position}, size {camera.GetComponent<Camera>().orthographicSize:0.0}");

// Build replaced every object, so the body is looked up again from the new Hero W.
body = Level.Hero(0).GetComponent<Rigidbody2D>();
Engine.Frame(0.02f, KeyCode.D, KeyCode.W);
Animator animator = Level.Hero(0).GetComponent<Animator>();
string values = $"velocityX {animator.GetFloat("velocityX")}, velocityY {animator.GetFloat("velocityY")}";
// The fall speed is -25 for one frame and 0 for the next. Find("Dust") gives Hero W's dust.
body.velocity = new Vector2(0, -25);
Engine.Frame(0.02f);
body.velocity = new Vector2(0, 0);
Engine.Frame(0.02f);
Debug.Log($"10 animator: {values}; dust Ground after -25 {GameObject.Find("Dust").GetComponent<Animator>().GetBool("Ground")}");
