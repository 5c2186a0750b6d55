// The level scenes, as the engine's scene files would lay them out: Level1 and Level2 share
// one layout of three rooms, a door, two enemies and the stairs out; Victory is one room with the phone.
using UnityEngine;
using UnityEngine.AI;

public static class Level
{
    private const int LayerWorld = 8;
    private const int LayerProp = 9;
    private const int LayerEnemy = 11;
    private const int LayerPropNonColliding = 15;
    private const int LayerRoof = 16;
    private const int LayerEnemyHitbox = 19;
    private const int LayerTrigger = 22;

    private const float WallHeight = 3f;
    private const float WallThickness = 0.2f;

    /// <summary>Rooms A, B and C along +z, the door between A and B, the enemies in B, the stairs in C.</summary>
    public static void Build(string sceneName)
    {
        LevelPrefabs prefabs = new LevelPrefabs();

        // Managers first: creation order is Awake order, and RoomManager gathers the rooms in its Awake.
        MakeRoom("Room A", new Vector3(0f, 0f, 0f));
        MakeRoom("Room B", new Vector3(0f, 0f, 10f));
        MakeRoom("Room C", new Vector3(0f, 0f, 20f));
        LevelKit.MakeManagers(prefabs);

        MakeShell(30f);
        // The wall between A and B stops at the door's frame; the one between B and C leaves its gap open.
        MakeWall("Wall AB West", new Vector3(1.9f, 0f, 10f), new Vector3(3.8f, WallHeight, WallThickness));
        MakeWall("Wall AB East", new Vector3(8.1f, 0f, 10f), new Vector3(3.8f, WallHeight, WallThickness));
        MakeWall("Wall BC West", new Vector3(2f, 0f, 20f), new Vector3(4f, WallHeight, WallThickness));
        MakeWall("Wall BC East", new Vector3(8f, 0f, 20f), new Vector3(4f, WallHeight, WallThickness));
        MakeDoor(new Vector3(5f, 0f, 10f));

        Light sun = LevelKit.MakeSun();
        LevelKit.MakePlayer(new Vector3(5f, 0f, 2f), prefabs, sun);

        MakeRoomA(prefabs);
        MakeRoomB(prefabs);
        MakeStairs(new Vector3(4f, 0f, 22f));
    }

    /// <summary>One room with the managers, HUD, pause menu and player, and the phone that ends the game.</summary>
    public static void BuildVictory()
    {
        LevelPrefabs prefabs = new LevelPrefabs();

        MakeRoom("Room", Vector3.zero);
        LevelKit.MakeManagers(prefabs);

        MakeShell(10f);

        Light sun = LevelKit.MakeSun();
        LevelKit.MakePlayer(new Vector3(5f, 0f, 2f), prefabs, sun);

        GameObject phone = Kit.Make("Phone", null, new Vector3(5f, 1.3f, 6f), LayerProp);
        Kit.Box(phone, Vector3.zero, new Vector3(0.3f, 0.1f, 0.2f));
        Kit.Add<GameEndPhone>(phone, "_ringSound", Kit.Sound("PhoneRing", 2f));
        LevelPrefabs.Paint(phone, "Phone");
    }

    /// <summary>A 10 x 10 room: its position is its min corner and its scale its size.</summary>
    private static void MakeRoom(string name, Vector3 corner)
    {
        GameObject room = Kit.Make(name, null, corner);
        room.transform.localScale = new Vector3(10f, 1f, 10f);
        room.AddComponent<Room>();
    }

    /// <summary>The floor (top at y 0) with a metre to spare, the outer walls round x 0..10 and z 0..length, and the roof.</summary>
    private static void MakeShell(float length)
    {
        GameObject floor = Kit.Make("Floor", null, new Vector3(5f, -0.5f, length * 0.5f), LayerWorld);
        Kit.Box(floor, Vector3.zero, new Vector3(12f, 1f, length + 2f));
        LevelPrefabs.Paint(floor, "Floor");

        MakeWall("Wall West", new Vector3(0f, 0f, length * 0.5f), new Vector3(WallThickness, WallHeight, length));
        MakeWall("Wall East", new Vector3(10f, 0f, length * 0.5f), new Vector3(WallThickness, WallHeight, length));
        MakeWall("Wall South", new Vector3(5f, 0f, 0f), new Vector3(10f, WallHeight, WallThickness));
        MakeWall("Wall North", new Vector3(5f, 0f, length), new Vector3(10f, WallHeight, WallThickness));

        GameObject roof = Kit.Make("Roof", null, new Vector3(5f, WallHeight, length * 0.5f), LayerRoof);
        Kit.Box(roof, new Vector3(0f, 0.1f, 0f), new Vector3(12f, 0.2f, length + 2f));
        roof.AddComponent<Roof>();
        LevelPrefabs.Paint(roof, "Roof");
    }

    /// <summary>A wall standing on the floor at its foot's centre.</summary>
    private static void MakeWall(string name, Vector3 foot, Vector3 size)
    {
        GameObject wall = Kit.Make(name, null, foot, LayerWorld);
        Kit.Box(wall, new Vector3(0f, size.y * 0.5f, 0f), size);
        wall.AddComponent<Wall>();
        LevelPrefabs.Paint(wall, "Wall");
    }

    /// <summary>
    /// The kickable door in a 2-wide gap, facing +z: frame posts at the gap's wall ends, the body with
    /// its fixed model (the 2 x 2.5 x 0.2 box) and the hidden broken model, and the navmesh obstacle.
    /// </summary>
    private static void MakeDoor(Vector3 position)
    {
        GameObject door = Kit.Make("Door", null, position, LayerProp);

        GameObject frameLeft = Kit.Make("FrameLeft", door.transform, new Vector3(-1.1f, 0f, 0f), LayerWorld);
        BoxCollider frameLeftCollider = Kit.Box(frameLeft, new Vector3(0f, WallHeight * 0.5f, 0f), new Vector3(0.2f, WallHeight, 0.3f));
        GameObject frameRight = Kit.Make("FrameRight", door.transform, new Vector3(1.1f, 0f, 0f), LayerWorld);
        BoxCollider frameRightCollider = Kit.Box(frameRight, new Vector3(0f, WallHeight * 0.5f, 0f), new Vector3(0.2f, WallHeight, 0.3f));

        GameObject body = Kit.Make("Body", door.transform, null, LayerProp);
        body.AddComponent<Rigidbody>().isKinematic = true;

        // The box sits on the fixed model, so breaking the door (which hides it) clears the way.
        GameObject fixedDoor = Kit.Make("Fixed", body.transform, null, LayerProp);
        Kit.Box(fixedDoor, new Vector3(0f, 1.25f, 0f), new Vector3(2f, 2.5f, 0.2f));
        LevelPrefabs.Paint(fixedDoor, "Door");

        GameObject brokenDoor = Kit.Make("Broken", body.transform, null, LayerProp);
        ImpactSoundBank pieceSound = Kit.Impact("DoorPieceBreak");
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = Kit.Make("Piece" + (i + 1), brokenDoor.transform, new Vector3(i % 2 == 0 ? -0.5f : 0.5f, i < 2 ? 0.625f : 1.875f, 0f), LayerProp);
            Kit.Add<DoorPiece>(piece, "_breakSound", pieceSound);
            LevelPrefabs.Paint(piece, "DoorPiece");
        }
        brokenDoor.SetActive(false);

        NavMeshObstacle obstacle = door.AddComponent<NavMeshObstacle>();

        Kit.Add<Door>(door,
            "_explodeForce", 8f,
            "_explodeRotation", 10f,
            "_frameColliders", new Collider[] { frameLeftCollider, frameRightCollider },
            "_doorFriction", new PhysicMaterial { name = "DoorFriction" },
            "_alertRadius", 15f,
            "_explodeSound", Kit.Sound("DoorExplode"),
            "_breakSound", Kit.Impact("DoorBreak"),
            "_fixedDoor", fixedDoor,
            "_brokenDoor", brokenDoor,
            "_obstacle", obstacle);
    }

    /// <summary>
    /// Room A: pickups and the health spawner, the loose launcher and mine layer, the tutorial triggers,
    /// a kickable crate and a randomized decoration.
    /// </summary>
    private static void MakeRoomA(LevelPrefabs prefabs)
    {
        prefabs.MakePickup("AmmoPickup", new Vector3(2f, 0f, 2f), false);

        Kit.Add<PickupSpawner>(Kit.Make("HealthSpawner", null, new Vector3(8f, 0f, 2f)),
            "_prefab", prefabs.HealthPickup,
            "_respawnTime", 5f);

        prefabs.MakeLauncher("Launcher", null, new Vector3(2f, 0.1f, 6f), false);
        prefabs.MakeMineLayer("MineLayer", null, new Vector3(8f, 0.1f, 6f), false);

        MakeTutorialTrigger("ShootingTrigger", new Vector3(5f, 0f, 2f), new Vector3(4f, 2f, 4f), TutorialPrompt.Shooting);
        MakeTutorialTrigger("KickingTrigger", new Vector3(5f, 0f, 8.5f), new Vector3(4f, 2f, 2f), TutorialPrompt.Kicking);

        GameObject crate = Kit.Make("Crate", null, new Vector3(2.5f, 0.4f, 8.5f), LayerProp);
        crate.AddComponent<Rigidbody>().mass = 2f;
        Kit.Box(crate, Vector3.zero, new Vector3(0.8f, 0.8f, 0.8f));
        Kit.Add<ImpactSounds>(crate, "_sound", Kit.Impact("CrateImpact", 2f, 10f));
        LevelPrefabs.Paint(crate, "Crate");

        GameObject decoration = Kit.Make("Decoration", null, new Vector3(9f, 0f, 9f));
        GameObject plant = Kit.Make("Plant", decoration.transform);
        LevelPrefabs.Paint(plant, "Plant");
        GameObject bin = Kit.Make("Bin", decoration.transform);
        LevelPrefabs.Paint(bin, "Bin");
        Kit.Add<RandomizeGameObject>(decoration, "_options", new[] { plant, bin });
    }

    /// <summary>A trigger box standing on the floor that shows a tutorial prompt when the player enters.</summary>
    private static void MakeTutorialTrigger(string name, Vector3 foot, Vector3 size, TutorialPrompt prompt)
    {
        GameObject trigger = Kit.Make(name, null, foot, LayerTrigger);
        Kit.Box(trigger, new Vector3(0f, size.y * 0.5f, 0f), size, true);
        Kit.Add<TutorialTrigger>(trigger, "_prompt", prompt);
    }

    /// <summary>Room B: the Gunner and the Brute facing the door, an explosive barrel and a swinging lamp.</summary>
    private static void MakeRoomB(LevelPrefabs prefabs)
    {
        MakeEnemy("Gunner", new Vector3(3f, 0f, 17f), prefabs, false);
        MakeEnemy("Brute", new Vector3(7f, 0f, 17f), prefabs, true);

        GameObject barrel = Kit.Make("Barrel", null, new Vector3(8.5f, 0.5f, 18.5f), LayerProp);
        Kit.Capsule(barrel, Vector3.zero, 0.35f, 1f);
        Kit.Add<Health>(barrel,
            "_maxHealth", 1,
            "_damageSound", Kit.Sound("BarrelHit"),
            "_deathSound", Kit.Sound("BarrelExplode"));
        Kit.Add<CreateExplosionOnDeath>(barrel,
            "_radius", 3f,
            "_damage", 10f,
            "_knockback", 10f);
        Kit.Add<CreateEffectOnDeath>(barrel, "_effectPrefab", prefabs.ExplosionEffect);
        LevelPrefabs.Paint(barrel, "Barrel");

        // No joints here: the lamp floats under the roof and drifts with each push.
        GameObject lamp = Kit.Make("Lamp", null, new Vector3(2f, 2.6f, 13f), LayerPropNonColliding);
        Rigidbody lampBody = lamp.AddComponent<Rigidbody>();
        lampBody.useGravity = false;
        lampBody.mass = 5f;
        Kit.Sphere(lamp, Vector3.zero, 0.15f);
        lamp.AddComponent<LampSwinger>();
        Kit.Make("Bulb", lamp.transform, new Vector3(0f, -0.1f, 0f), LayerPropNonColliding).AddComponent<Light>();
        LevelPrefabs.Paint(lamp, "Lamp");
    }

    /// <summary>
    /// An enemy facing -z: Enemy, Health 2, EnemyMovement and NavMeshAgent on the root; the rig with its
    /// Animator, body and head parts, hands and the held weapon; the hitbox trip mines look for.
    /// </summary>
    private static void MakeEnemy(string name, Vector3 position, LevelPrefabs prefabs, bool melee)
    {
        GameObject enemy = Kit.Make(name, null, position, LayerEnemy);
        enemy.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

        GameObject rig = Kit.Make("Rig", enemy.transform, null, LayerEnemy);
        Animator animator = rig.AddComponent<Animator>();
        animator.EntryState = "LocomotionWeaponDrawn";

        GameObject body = Kit.Make("Body", rig.transform, new Vector3(0f, 1f, 0f), LayerEnemy);
        body.AddComponent<Rigidbody>().isKinematic = true;
        Kit.Capsule(body, new Vector3(0f, -0.2f, 0f), 0.3f, 1.4f);
        body.AddComponent<EnemyPart>();
        LevelPrefabs.Paint(body, "EnemyBody");

        GameObject head = Kit.Make("Head", body.transform, new Vector3(0f, 0.75f, 0f), LayerEnemy);
        head.AddComponent<Rigidbody>().isKinematic = true;
        Kit.Sphere(head, Vector3.zero, 0.2f);
        EnemyPart headPart = head.AddComponent<EnemyPart>();
        LevelPrefabs.Paint(head, "EnemyHead");

        GameObject rightHand = Kit.Make("RightHand", body.transform, new Vector3(0.25f, 0.3f, 0.35f), LayerEnemy);
        GameObject leftHand = Kit.Make("LeftHand", body.transform, new Vector3(-0.15f, 0.3f, 0.35f), LayerEnemy);
        GameObject weaponAttach = Kit.Make("WeaponAttach", rightHand.transform, null, LayerEnemy);
        if (melee)
        {
            prefabs.MakeBat("Bat", weaponAttach.transform, Vector3.zero, true);
        }
        else
        {
            prefabs.MakePistol("Pistol", weaponAttach.transform, Vector3.zero, true);
        }

        Kit.Add<EnemyRig>(rig,
            "_head", headPart,
            "_weaponAttach", weaponAttach.transform,
            "_rightHand", rightHand.transform,
            "_leftHand", leftHand.transform,
            "_rightHandOffset", new Vector3(-0.25f, -0.45f, 0.45f),
            "_rightHandRotationOffset", Vector3.zero,
            "_leftHandOffset", new Vector3(-0.1f, -0.5f, 0.35f),
            "_leftHandRotationOffset", Vector3.zero);

        GameObject hitbox = Kit.Make("Hitbox", enemy.transform, null, LayerEnemyHitbox);
        Kit.Capsule(hitbox, new Vector3(0f, 1f, 0f), 0.4f, 2f, true);

        Kit.Add<Enemy>(enemy, "_impactSound", Kit.Impact("EnemyImpact", 2f, 15f));
        Kit.Add<Health>(enemy,
            "_maxHealth", 2,
            "_damageSound", Kit.Sound("EnemyHurt"),
            "_deathSound", Kit.Sound("EnemyDeath"));
        Kit.Add<EnemyMovement>(enemy,
            "_walkSpeed", 2f,
            "_runSpeed", 4f);
        enemy.AddComponent<NavMeshAgent>().speed = 2f;
    }

    /// <summary>Stairs up from the corner: eight steps 2 wide, 0.875 deep, rising 0.25 each to y 2.</summary>
    private static void MakeStairs(Vector3 corner)
    {
        GameObject stairs = Kit.Make("Stairs", null, corner, LayerWorld);
        Kit.Add<Stairs>(stairs, "_isStairsUp", true);
        Kit.Add<SnapToGrid>(stairs,
            "_height", 0f,
            "_yScale", 1f);

        const float depth = 7f / 8f;
        for (int i = 0; i < 8; i++)
        {
            float top = 0.25f * (i + 1);
            GameObject step = Kit.Make("Step" + (i + 1), stairs.transform, new Vector3(1f, 0f, depth * (i + 0.5f)), LayerWorld);
            Kit.Box(step, new Vector3(0f, top * 0.5f, 0f), new Vector3(2f, top, depth));
            LevelPrefabs.Paint(step, "Stairs");
        }
    }
}
