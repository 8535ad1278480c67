// The play field of scene 1, built from the game's own classes: the spinning world, the character, the sensors in its
// column, the particles GameController plays, and the level data with its obstacle prefabs. All is built inactive; the
// host activates levelDesign before GameMaster, and the rest (Activate) after GameController, once the planet is in world.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public class FieldParts
    {
        public GameObject root;
        // The host puts the planet under it.
        public GameObject world;
        public GameObject character;
        public GameObject body;
        public GameObject characterSprite;
        public GameObject levelDesign;
        // GameController's particles; playerParticle is also CharacterCustomControl.charParticle.
        public GameObject explodeParticle, bloodParticle, jumpParticle, fireWorkParticle, starParticle, playerParticle;

        public void Activate() { root.SetActive(true); }
    }

    public static class Field
    {
        // The world's radius, and the angle on its rim where obstacle parts rise, 2.4 s before they reach the character.
        public const float R = 2.5f, At = 210f;
        static GameObject holder;
        static int count;

        public static FieldParts Build()
        {
            var f = new FieldParts();
            f.root = new GameObject("Field");
            f.root.SetActive(false);

            // Flat ground in the character's column: on the round rim alone any sideways push (a spring pad's edge) would
            // grow until the character slid off; standing 0.02 above the rim on this, it keeps still (as if its x were
            // frozen). Built before the world, so a landing is stopped by the ground first.
            Box(Make("Ground", f.root, 0, R - 0.23f), 1.2f, 0.5f, 0, false);
            f.world = Make("World", f.root);
            f.world.AddComponent<CircleCollider2D>().radius = R;
            f.world.AddComponent<CharacterRotation>().speed = -50f;
            GameObject pool = Make("Obstacles", f.world);
            SpawnObstacles spawner = Make("Spawner", f.root).AddComponent<SpawnObstacles>();
            spawner.spawnPosParent = pool;
            spawner.world = f.world;

            GameObject scoreTrigger = Sensor(f.root, "ScoreTrigger", 0.4f);
            scoreTrigger.AddComponent<ScoreTrigger>();
            GameObject destroyTrigger = Sensor(f.root, "DestroyTrigger", 1.8f);
            destroyTrigger.AddComponent<CallDestroyOnTrigger>();

            // The character: the body stands on the world; its sprite turns on jumps; the foot lets it jump again on landing.
            f.character = Make("Character", f.root);
            f.character.SetActive(false);
            f.body = Make("Body", f.character, 0, 6, 0, "Player");
            f.body.AddComponent<Rigidbody2D>().gravityScale = 3.2f;
            f.body.AddComponent<CircleCollider2D>().radius = 0.2f;
            f.characterSprite = Make("Sprite", f.body);
            Art(f.characterSprite, Color.white);
            GameObject foot = Make("Foot", f.body, 0, -0.2f);
            Box(foot, 0.24f, 0.1f);
            foot.AddComponent<ResetJump>();
            f.body.AddComponent<AudioSource>().clip = new AudioClip { name = "jump" };
            AudioManager voice = f.body.AddComponent<AudioManager>();
            voice.clips.Add(new AudioClip { name = "jump" });
            voice.randPitch = true;
            voice.minPitch = 0.9f;
            voice.maxPitch = 1.1f;
            CharacterMovement move = f.body.AddComponent<CharacterMovement>();
            move.world = f.world.transform;
            move.mainChar = f.characterSprite;
            move.jumpForce = 10f;
            move.doubleJumpForce = 10f;
            f.body.AddComponent<DeadTrigger>().tagName = "enemy";

            f.playerParticle = Particles(f.root, "PlayerParticle", 0, 0);
            f.playerParticle.AddComponent<CharacterFollower>().mainCharacter = f.body;
            f.bloodParticle = Particles(f.root, "BloodParticle", 0, R);
            f.jumpParticle = Particles(f.root, "JumpParticle", 0, R);
            f.fireWorkParticle = Particles(f.root, "FireWorkParticle", 0, R + 3);
            f.starParticle = Particles(f.root, "StarParticle", 0, R + 1);

            // The explosion: pieces thrown by RandomForce when GameController turns it on, placed and tinted by BloodSpawner.
            f.explodeParticle = Make("Explode", f.root);
            f.explodeParticle.SetActive(false);
            BloodSpawner blood = f.explodeParticle.AddComponent<BloodSpawner>();
            blood.player = f.body;
            for (int i = 0; i < 8; i++)
            {
                GameObject bit = Make("Bit" + i, f.explodeParticle);
                bit.transform.localScale = new Vector3(0.05f, 0.05f, 1);
                blood.gos.Add(Art(bit, new Color(0.8f, 0.1f, 0.1f)));
                bit.AddComponent<Rigidbody2D>();
                bit.AddComponent<RandomForce>();
            }

            f.levelDesign = new GameObject("LevelDesign");
            f.levelDesign.SetActive(false);
            LevelDesign levels = f.levelDesign.AddComponent<LevelDesign>();
            holder = Make("Prefabs", f.levelDesign);
            holder.SetActive(false);
            count = 0;
            Levels(levels);
            return f;
        }

        static void Levels(LevelDesign ld)
        {
            GameObject spike = Obstacle(), end = End();
            Spike(Slot(spike, "Hazard"));
            Finish(spike);

            ld.level_1_Obstacles.Add(Tutorial(true));
            ld.level_1_Obstacles.Add(Tutorial(false));
            Level(ld.level_1_Obstacles, ld.Level_1_Time, ld.Level_1_Stared, 12, spike, end);
            Level(ld.level_2_Obstacles, ld.Level_2_Time, ld.Level_2_Stared, 22, spike, end,
                Spinner(), Bobber(), Pulser(), Blinker());
            Level(ld.level_3_Obstacles, ld.Level_3_Time, ld.Level_3_Stared, 20, spike, end,
                Swing(), Shaker(), Spring(), Orbit());
            Level(ld.level_4_Obstacles, ld.Level_4_Time, ld.Level_4_Stared, 20, spike, end,
                Pendulum(), Piston(), Mover(), Warp());
            Level(ld.level_5_Obstacles, ld.Level_5_Time, ld.Level_5_Stared, 20, spike, end,
                Follower(), Missile());
            Level(ld.level_6_Obstacles, ld.Level_6_Time, ld.Level_6_Stared, 6, spike, end);
        }

        // A spike before each special obstacle, spikes up to n - 1, then the end; every obstacle stared.
        static void Level(List<GameObject> obs, List<float> times, List<bool> stared, int n, GameObject spike,
            GameObject end, params GameObject[] specials)
        {
            foreach (GameObject s in specials)
            {
                obs.Add(spike);
                obs.Add(s);
            }
            while (obs.Count < n - 1)
            {
                obs.Add(spike);
            }
            obs.Add(end);
            for (int i = 0; i < n; i++)
            {
                times.Add(i == 0 ? 1f : 1.8f);
                stared.Add(true);
            }
        }

        // ---- Obstacles: EnemyClass on the root; each direct child is a part SpawnObstacles raises into place.

        // The tutorial trigger meets the character when the spike is 0.75 away: a jump then clears it. The trigger is
        // 3 high, so it can't be jumped over; once the tutorial is done JumpTutorial turns its collider (and Handicab) off.
        static GameObject Tutorial(bool jump)
        {
            GameObject o = Obstacle();
            Spike(Slot(o, "Hazard"));
            GameObject t = Slot(o, jump ? "JumpTutorial" : "DoubleJumpTutorial", 0.4f, R, "tutorialCol");
            Box(t, 0.3f, 3f, 1.5f);
            JumpTutorial tut = t.AddComponent<JumpTutorial>();
            tut.jump = jump;
            tut.dJump = !jump;
            tut.text = Make(jump ? "JumpBubble" : "DoubleJumpBubble", t, 0, 2f);
            tut.text.AddComponent<TextMesh>().text = jump ? "Tap to jump" : "Tap again in the air to double jump";
            if (jump)
                t.AddComponent<Handicab>();
            return Finish(o);
        }

        // The end: child 0 is the rocket GameController flies off with the character; its star lies on the way to it.
        static GameObject End()
        {
            GameObject o = Obstacle(true);
            Art(Make("Rocket", Slot(o, "Ship"), 0, 0.5f), Color.white);
            return Finish(o, 0.8f, 0.3f, 0f, true);
        }

        static GameObject Spinner()
        {
            GameObject o = Obstacle();
            GameObject hub = Make("Hub", Slot(o, "Spinner"), 0, 2.4f);
            hub.AddComponent<EnemyRotation>().rotSpeed = 3f;
            Hazard(hub, "Blade", 0, 0, 1.6f, 0.15f);
            return Finish(o, 0, 0.3f);
        }

        static GameObject Bobber()
        {
            GameObject o = Obstacle();
            SineMovement sine = Hazard(Slot(o, "Bobber"), "Ball", 0, 1.8f, 0.4f, 0.4f).AddComponent<SineMovement>();
            sine.xSin = true;
            sine.xLerp = true;
            sine.xDist = 0.4f;
            sine.xSpeed = 3f;
            return Finish(o, 0, 0.3f);
        }

        static GameObject Pulser()
        {
            GameObject o = Obstacle();
            SineScale pulse = Spike(Slot(o, "Pulser")).AddComponent<SineScale>();
            pulse.vertical = true;
            pulse.vDist = 3f;
            pulse.vSpeed = 6f;
            return Finish(o);
        }

        static GameObject Blinker()
        {
            GameObject o = Obstacle();
            colorSwitch blink = Spike(Slot(o, "Blinker")).AddComponent<colorSwitch>();
            blink.blinkTimer = 0.25f;
            blink.onColor = new Color(1f, 0.2f, 0.2f);
            blink.offColor = new Color(0.3f, 0.05f, 0.05f);
            return Finish(o);
        }

        static GameObject Swing()
        {
            GameObject o = Obstacle();
            GameObject pivot = Make("Pivot", Slot(o, "Swing"), 0, 2.8f);
            SineRotation swing = pivot.AddComponent<SineRotation>();
            swing.speed = 2f;
            swing.measure = 40f;
            swing.stopOnGameOver = true;
            Hazard(pivot, "Weight", 0, -1f, 0.3f, 0.3f);
            return Finish(o, 0, 0.3f);
        }

        static GameObject Shaker()
        {
            GameObject o = Obstacle();
            ShakeObjects shake = Spike(Slot(o, "Shaker")).AddComponent<ShakeObjects>();
            shake.intervalTime = 1.5f;
            shake.startScale = Vector3.one;
            shake.scaleVal = new Vector3(1.3f, 1.3f, 1f);
            shake.rotationVal = new Vector3(0, 0, 20f);
            shake.positionVal = new Vector3(0, 0.1f, 0);
            shake.shakeTime1 = 0.2f;
            shake.shakeTime2 = 0.3f;
            shake.shakeTime3 = 0.2f;
            return Finish(o);
        }

        // A solid pad (a direct part, so each spawn puts it back after it sprang) throws the character over a wall.
        static GameObject Spring()
        {
            GameObject o = Obstacle();
            GameObject pad = Slot(o, "Spring");
            Box(pad, 0.5f, 0.12f, 0.06f, false);
            Art(pad, new Color(0.2f, 0.8f, 0.2f));
            SpringTrigger spring = pad.AddComponent<SpringTrigger>();
            spring.springForce = 13f;
            spring.spinCount = 2;
            spring.timeToSpin = 0.5f;
            spring.dist = 0.2f;
            Spike(Slot(o, "Wall", -0.7f), 1.4f, "Wall");
            return Finish(o, -0.7f, 2.6f, -1f);
        }

        static GameObject Orbit()
        {
            GameObject o = Obstacle();
            GameObject hub = Make("Hub", Slot(o, "Orbit"), 0, 2.4f);
            Enemy_Circle_Rotation turn = hub.AddComponent<Enemy_Circle_Rotation>();
            turn.yspeed = 120f;
            turn.countTimer = 0.5f;
            Hazard(hub, "Moon", 0.8f, 0, 0.3f, 0.3f);
            return Finish(o, 0, 0.3f);
        }

        static GameObject Pendulum()
        {
            GameObject o = Obstacle();
            GameObject pivot = Make("Pivot", Slot(o, "Pendulum"), 0, 2.8f);
            Enemy_XAxisMovement swing = pivot.AddComponent<Enemy_XAxisMovement>();
            swing.xMeasure = 35f;
            swing.xSpeed = 3f;
            Hazard(pivot, "Weight", 0, -1f, 0.3f, 0.3f);
            return Finish(o, 0, 0.3f);
        }

        static GameObject Piston()
        {
            GameObject o = Obstacle();
            GameObject rail = Make("Rail", Slot(o, "Piston"), 0, 1.9f);
            Enemy_YAxisMovement piston = Hazard(rail, "Head", 0, 0, 0.4f, 0.4f).AddComponent<Enemy_YAxisMovement>();
            piston.yMeasure = 0.5f;
            piston.yspeed = 4f;
            return Finish(o, 0, 0.3f);
        }

        // The spike drops from the sky onto the rim before it reaches the character.
        static GameObject Mover()
        {
            GameObject o = Obstacle();
            EnemyMoveTo drop = Spike(Slot(o, "Mover")).AddComponent<EnemyMoveTo>();
            drop.moveTime = 1.2f;
            drop.delay = 0.3f;
            drop.startOnStart = true;
            drop.startPos = new Vector2(0, 2.5f);
            drop.endPos = Vector2.zero;
            drop.ease = GoEaseType.BounceOut;
            return Finish(o);
        }

        static GameObject Warp()
        {
            GameObject o = Obstacle();
            Spike(Slot(o, "Hazard"));
            GameObject warp = Slot(o, "TimeWarp", 0.9f, R, "timeWarp");
            Box(warp, 0.3f, 3f, 1.5f);
            warp.AddComponent<TimeWarp>().timer = 0.2f;
            return Finish(o);
        }

        // FollowerEnemy reads heights in its parent's frame against the body's y: its arm starts at the world's centre,
        // so at the top the arm's y is the world's y. It hangs above a walking character and rises after a jumping one.
        static GameObject Follower()
        {
            GameObject o = Obstacle();
            GameObject arm = Make("FollowerArm", o, 0, 0, At - 90f);
            GameObject enemy = Hazard(arm, "Follower", 0, R + 0.7f, 0.35f, 0.35f);
            FollowerEnemy follow = enemy.AddComponent<FollowerEnemy>();
            follow.minHeight = Make("MinHeight", arm, 0, R + 0.7f);
            follow.maxHeight = Make("MaxHeight", arm, 0, R + 1.9f);
            follow.speed = 1f;
            follow.lightCounter = 0.3f;
            follow.lightSprite = Make("Light", enemy);
            Art(follow.lightSprite, Color.white);
            follow.onColorRed = new Color(1f, 0.1f, 0.1f);
            follow.onColorYellow = new Color(1f, 0.9f, 0.1f);
            follow.offColor = new Color(0.2f, 0.2f, 0.2f);
            return Finish(o, 0, 0.3f);
        }

        // A kinematic missile (a direct part, put back at each spawn) circling a nest high over the rim.
        static GameObject Missile()
        {
            GameObject o = Obstacle();
            GameObject nest = Slot(o, "Nest", 0, R + 2.6f);
            GameObject missile = Slot(o, "Missile", 0.5f, R + 2.2f, "enemy");
            missile.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            CircleCollider2D shape = missile.AddComponent<CircleCollider2D>();
            shape.radius = 0.15f;
            shape.isTrigger = true;
            Art(missile, new Color(0.6f, 0.6f, 0.7f));
            HomingTarget homing = missile.AddComponent<HomingTarget>();
            homing.target = nest.transform;
            homing.speed = 1.5f;
            homing.rotateSpeed = 200f;
            return Finish(o, 0, 0.3f);
        }

        // ---- Helpers

        static GameObject Obstacle(bool end = false)
        {
            GameObject o = Make("Obj_" + count++, holder);
            o.AddComponent<EnemyClass>().activeOnEnable = end;
            return o;
        }

        // The star (child 0 of StarHolder) d ahead at height h, and the score sensor, 0.5 to 3.5 above the rim, behind it.
        static GameObject Finish(GameObject o, float starD = 0, float starH = 1.3f, float scoreD = -0.3f, bool end = false)
        {
            GameObject star = Make("Star", Slot(o, "StarHolder", starD), 0, starH, 0, "star");
            CircleCollider2D shape = star.AddComponent<CircleCollider2D>();
            shape.radius = 0.35f;
            shape.isTrigger = true;
            Art(star, new Color(1f, 0.85f, 0.1f));
            star.AddComponent<GetStar>();
            GameObject score = Slot(o, "ScoreUp", scoreD, R, "scoreup");
            Box(score, 0.1f, 3f, 2f);
            ScoreClass sc = score.AddComponent<ScoreClass>();
            sc.score = 1;
            sc.isEnd = end;
            return o;
        }

        // A part on the rim (or r from the centre) d ahead of the obstacle's line: its y points out of the world, x ahead.
        static GameObject Slot(GameObject o, string name, float d = 0, float r = R, string tag = null)
        {
            float a = At - d / R * 180f / Mathf.PI, rad = a * Mathf.PI / 180f;
            return Make(name, o, r * Mathf.Cos(rad), r * Mathf.Sin(rad), a - 90f, tag);
        }

        // A ground hazard, pivot at its base.
        static GameObject Spike(GameObject parent, float h = 0.4f, string name = "Spike")
        {
            GameObject s = Make(name, parent, 0, 0, 0, "enemy");
            Box(s, 0.3f, h, h / 2);
            Art(s, new Color(0.9f, 0.2f, 0.2f));
            return s;
        }

        static GameObject Hazard(GameObject parent, string name, float x, float y, float w, float h)
        {
            GameObject s = Make(name, parent, x, y, 0, "enemy");
            Box(s, w, h);
            Art(s, new Color(0.9f, 0.2f, 0.2f));
            return s;
        }

        static GameObject Sensor(GameObject parent, string name, float x)
        {
            GameObject s = Make(name, parent, x, R + 2.25f, 0, "scoretrigger");
            s.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            Box(s, 0.2f, 3.5f);
            return s;
        }

        static GameObject Particles(GameObject parent, string name, float x, float y)
        {
            GameObject p = Make(name, parent, x, y);
            p.AddComponent<ParticleSystem>();
            return p;
        }

        static BoxCollider2D Box(GameObject go, float w, float h, float oy = 0, bool trigger = true)
        {
            BoxCollider2D b = go.AddComponent<BoxCollider2D>();
            b.size = new Vector2(w, h);
            b.offset = new Vector2(0, oy);
            b.isTrigger = trigger;
            return b;
        }

        static SpriteRenderer Art(GameObject go, Color c)
        {
            SpriteRenderer s = go.AddComponent<SpriteRenderer>();
            s.sprite = new Sprite { name = go.name };
            s.color = c;
            return s;
        }

        // A child placed under an inactive parent before any component is added, so nothing runs yet.
        static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float rot = 0, string tag = null)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            go.transform.localEulerAngles = new Vector3(0, 0, rot);
            if (tag != null)
                go.tag = tag;
            return go;
        }
    }
}
