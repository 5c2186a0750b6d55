// The levels' prefab assets (projectiles, effects, pickups, weapons, the crucial Cheats and Music) and
// their sounds, made afresh for each build with placeholder art: empty models, plain materials.
using UnityEngine;

/// <summary>
/// Builds one shared set of prefabs in its constructor, and offers Make methods that assemble more
/// weapons and pickups from those prefabs and its sound banks.
/// </summary>
internal sealed class LevelPrefabs
{
    /// <summary>
    /// Layer indices handed to Kit.Make; a weapon's body, muzzle and model use
    /// LayerPropNonColliding while its pickup trigger child uses LayerProp.
    /// </summary>
    public const int LayerProp = 9;
    public const int LayerPlayerWeapon = 13;
    public const int LayerProjectile = 14;
    public const int LayerPropNonColliding = 15;
    public const int LayerBlood = 17;
    public const int LayerEffect = 18;
    public const int LayerTrigger = 22;

    public readonly GameObject Cheats;
    public readonly GameObject Music;
    public readonly GameObject MuzzleFlash;
    public readonly GameObject BulletImpact;
    public readonly GameObject BulletHole;
    public readonly GameObject BloodImpact;
    public readonly GameObject BloodAttach;
    /// <summary>
    /// Three interchangeable blood spray prefabs, each on LayerBlood with BFX_BloodSettings and the
    /// Blood material.
    /// </summary>
    public readonly GameObject[] BloodFX;
    public readonly GameObject ExplosionEffect;
    public readonly GameObject Bullet;
    public readonly GameObject Rocket;
    public readonly GameObject TripMine;
    public readonly GameObject HealthPickup;
    public readonly GameObject Pistol;

    /// <summary>
    /// Field initializers run before the constructor body, so these banks already exist when the
    /// constructor's last step calls MakePistol.
    /// </summary>
    public readonly EffectSoundBank PistolFire = Kit.Sound("PistolFire");
    public readonly EffectSoundBank ClickSound = Kit.Sound("Click");

    /// <summary>
    /// One instance of each bank is shared by every weapon through WeaponSounds, so all weapons
    /// draw from the same shuffle bag for each sound.
    /// </summary>
    private readonly EffectSoundBank _weaponPickup = Kit.Sound("WeaponPickup");
    private readonly EffectSoundBank _weaponThrow = Kit.Sound("WeaponThrow");
    private readonly EffectSoundBank _weaponThrowImpact = Kit.Sound("WeaponThrowImpact");
    private readonly EffectSoundBank _noAmmo = Kit.Sound("NoAmmo");

    /// <summary>
    /// The order matters: the impact effects exist before Bullet references them, and Bullet and
    /// MuzzleFlash exist before MakePistol uses them.
    /// </summary>
    public LevelPrefabs()
    {
        Cheats = Kit.Make("Cheats");
        Cheats.AddComponent<Cheats>();
        Kit.Prefab(Cheats);

        Music = Kit.Make("Music");
        // Music gets the combat and idle banks and Kit.Mixer as name and value pairs.
        Kit.Add<Music>(Music,
            "_musicBank", Kit.Sound("CombatMusic", 60f),
            "_idleMusicBank", Kit.Sound("IdleMusic", 60f),
            "_mixer", Kit.Mixer);
        Kit.Prefab(Music);

        // The flash lasts 0.05 s; the light is added after Effect has already passed the object to
        // Kit.Prefab.
        MuzzleFlash = Effect("MuzzleFlash", 0.05f);
        MuzzleFlash.AddComponent<Light>();
        BulletImpact = Effect("BulletImpact", 1f);
        // Holes stay 10 s, ten times as long as the 1 s impacts.
        BulletHole = Effect("BulletHole", 10f);
        BloodImpact = Effect("BloodImpact", 1f);
        ExplosionEffect = Effect("ExplosionEffect", 2f);

        BloodFX = new[] { Blood("BloodSpray1"), Blood("BloodSpray2"), Blood("BloodSpray3") };

        // The root carries the 20 s DestroyAfter; the visible splatter is a child, so it goes away
        // with the root.
        BloodAttach = Kit.Make("BloodAttach", null, null, LayerBlood);
        Kit.Add<DestroyAfter>(BloodAttach, "_time", 20f);
        GameObject splatter = Kit.Make("Splatter", BloodAttach.transform, null, LayerBlood);
        splatter.AddComponent<BFX_ShaderProperies>();
        Paint(splatter, "Blood");
        Kit.Prefab(BloodAttach);

        // The bullet gets no Rigidbody or collider here, unlike Rocket; it deals 25 damage and
        // does not pass through enemies.
        Bullet = Kit.Make("Bullet", null, null, LayerProjectile);
        Bullet.AddComponent<HitscanProjectile>();
        Kit.Add<DealDamageOnImpact>(Bullet,
            "_amount", 25f,
            "_enemyKnockback", 8f,
            "_propKnockback", 4f);
        Kit.Add<CreateEffectOnImpact>(Bullet,
            "_enemyImpactEffectPrefab", BloodImpact,
            "_impactEffectPrefab", BulletImpact,
            "_holeEffectPrefab", BulletHole,
            "_spawnBlood", true,
            "_spawnBackSplatter", true,
            "_penetrateEnemies", false);
        Kit.Prefab(Bullet);

        Rocket = Kit.Make("Rocket", null, null, LayerProjectile);
        // Gravity is off so the rocket body is not pulled down while KineticProjectile moves it.
        Rigidbody rocketBody = Rocket.AddComponent<Rigidbody>();
        rocketBody.useGravity = false;
        Kit.Sphere(Rocket, Vector3.zero, 0.1f);
        Kit.Add<KineticProjectile>(Rocket,
            "_lifeTime", 5f,
            "_speed", 20f);
        // The same radius 3, damage 10 and knockback 10 that the trip mine uses when it dies.
        Kit.Add<CreateExplosionOnImpact>(Rocket,
            "_radius", 3f,
            "_damage", 10f,
            "_knockback", 10f);
        Paint(Rocket, "Rocket");
        Kit.Prefab(Rocket);

        TripMine = Kit.Make("TripMine", null, null, LayerProp);
        // The box is centred at z 0.05 with depth 0.1, so it spans z 0 to 0.1; the light child
        // sits at z 0.1, on its front face.
        Kit.Box(TripMine, new Vector3(0f, 0f, 0.05f), new Vector3(0.25f, 0.25f, 0.1f));
        GameObject mineLight = Kit.Make("Light", TripMine.transform, new Vector3(0f, 0f, 0.1f), LayerProp);
        // The light starts with the MineUnarmed material; TripMine gets this renderer and the
        // MineArmed material and switches them once its 1 s arm delay has passed.
        Renderer mineLightRenderer = Paint(mineLight, "MineUnarmed");
        Kit.Add<TripMine>(TripMine,
            "_armedLightMaterial", new Material("MineArmed"),
            "_lightRenderer", mineLightRenderer,
            "_armDelay", 1f,
            "_detonationRange", 3f,
            "_detonationConeAngle", 45f);
        // With max health 1, a single point of damage is enough to use up the mine's health.
        Kit.Add<Health>(TripMine,
            "_maxHealth", 1,
            "_damageSound", Kit.Sound("MineHit"),
            "_deathSound", Kit.Sound("MineExplode"));
        Kit.Add<CreateExplosionOnDeath>(TripMine,
            "_radius", 3f,
            "_damage", 10f,
            "_knockback", 10f);
        Kit.Prefab(TripMine);

        // The stock pickup and pistol are made with health true and kinematic true, at the origin
        // with no parent.
        HealthPickup = MakePickup("HealthPickup", Vector3.zero, true);
        Kit.Prefab(HealthPickup);

        Pistol = MakePistol("Pistol", null, Vector3.zero, true);
        Kit.Prefab(Pistol);
    }

    /// <summary>A pickup that bobs, with a trigger and a pulsing glow: health or ammo.</summary>
    public GameObject MakePickup(string name, Vector3 position, bool health)
    {
        GameObject pickup = Kit.Make(name, null, position, LayerTrigger);
        // The sphere is centred 0.5 up with radius 0.5, so it spans y 0 to 1 above the pickup's
        // origin; the glow sits at the same centre.
        Kit.Sphere(pickup, new Vector3(0f, 0.5f, 0f), 0.5f, true);
        pickup.AddComponent<Pickup>();
        if (health)
        {
            pickup.AddComponent<HealthPickup>();
        }
        else
        {
            pickup.AddComponent<AmmoPickup>();
        }
        GameObject glow = Kit.Make("Glow", pickup.transform, new Vector3(0f, 0.5f, 0f), LayerEffect);
        Kit.Add<ScaleCurve>(glow,
            "curve", new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.25f), new Keyframe(1f, 1f)));
        Paint(glow, health ? "HealthGlow" : "AmmoGlow");
        return pickup;
    }

    /// <summary>The hitscan pistol: 8 rounds.</summary>
    public GameObject MakePistol(string name, Transform parent, Vector3 localPosition, bool kinematic)
    {
        // WeaponFrame hands back the pickup trigger and muzzle it made; the trigger goes on to
        // WeaponSounds.
        GameObject pistol = WeaponFrame(name, parent, localPosition, kinematic, new Vector3(0.06f, 0.15f, 0.25f), out Collider trigger, out Transform muzzle);
        Kit.Add<AmmoStorage>(pistol, "_maxAmmo", 8);
        Kit.Add<ProjectileWeapon>(pistol,
            "_muzzlePosition", muzzle,
            "_projectilePrefab", Bullet,
            "_muzzleFlashPrefab", MuzzleFlash,
            "_noAmmoSound", _noAmmo,
            "_fireSound", PistolFire,
            "_isAutomatic", false,
            "_fireCooldown", 0.2f,
            "_accuracyConeAngle", 1f,
            "_reloadTime", 1f,
            "_alertDistance", 20f);
        // The weapon component is found as Weapon so WeaponSounds can set the fields shared by all
        // weapon kinds.
        WeaponSounds(pistol.GetComponent<Weapon>(), trigger);
        return pistol;
    }

    /// <summary>The launcher: 3 rockets that explode where they hit.</summary>
    public GameObject MakeLauncher(string name, Transform parent, Vector3 localPosition, bool kinematic)
    {
        // At 0.7 long, the muzzle lands at z 0.7 × 0.5 + 0.1 = 0.45.
        GameObject launcher = WeaponFrame(name, parent, localPosition, kinematic, new Vector3(0.15f, 0.15f, 0.7f), out Collider trigger, out Transform muzzle);
        Kit.Add<AmmoStorage>(launcher, "_maxAmmo", 3);
        Kit.Add<ProjectileWeapon>(launcher,
            "_muzzlePosition", muzzle,
            "_projectilePrefab", Rocket,
            "_muzzleFlashPrefab", MuzzleFlash,
            "_noAmmoSound", _noAmmo,
            "_fireSound", Kit.Sound("LauncherFire"),
            "_isAutomatic", false,
            "_fireCooldown", 0.8f,
            "_accuracyConeAngle", 0f,
            "_reloadTime", 2f,
            "_alertDistance", 25f);
        WeaponSounds(launcher.GetComponent<Weapon>(), trigger);
        return launcher;
    }

    /// <summary>The mine layer: places 2 trip mines on the world's surfaces.</summary>
    public GameObject MakeMineLayer(string name, Transform parent, Vector3 localPosition, bool kinematic)
    {
        // The muzzle is discarded, as PlacementWeapon is given no muzzle position.
        GameObject mineLayer = WeaponFrame(name, parent, localPosition, kinematic, new Vector3(0.2f, 0.15f, 0.3f), out Collider trigger, out Transform _);
        Kit.Add<AmmoStorage>(mineLayer, "_maxAmmo", 2);
        Kit.Add<PlacementWeapon>(mineLayer,
            "_projectilePrefab", TripMine,
            "_placementRange", 3f,
            "_fireCooldown", 0.5f);
        WeaponSounds(mineLayer.GetComponent<Weapon>(), trigger);
        return mineLayer;
    }

    /// <summary>The Brute's bat: a melee weapon with no ammo.</summary>
    public GameObject MakeBat(string name, Transform parent, Vector3 localPosition, bool kinematic)
    {
        // No AmmoStorage is added, unlike the other weapons.
        GameObject bat = WeaponFrame(name, parent, localPosition, kinematic, new Vector3(0.08f, 0.08f, 0.9f), out Collider trigger, out Transform _);
        Kit.Add<MeleeWeapon>(bat,
            "_attackRange", 2f,
            "_damage", 34f,
            "_knockback", 5f,
            "_swingTime", 0.4f,
            "_swingSound", Kit.Sound("BatSwing"),
            "_swingSoundDelay", 0.2f);
        WeaponSounds(bat.GetComponent<Weapon>(), trigger);
        return bat;
    }

    /// <summary>
    /// A weapon's body: Rigidbody and collider on the root, a pickup trigger, a muzzle in front, and the
    /// model child with the WeaponAnimator the weapon scripts ask.
    /// </summary>
    private static GameObject WeaponFrame(string name, Transform parent, Vector3 localPosition, bool kinematic, Vector3 size, out Collider trigger, out Transform muzzle)
    {
        // The kinematic flag only sets the body's starting state; the box collider matches the
        // size passed in.
        GameObject weapon = Kit.Make(name, parent, localPosition, LayerPropNonColliding);
        Rigidbody body = weapon.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        Kit.Box(weapon, Vector3.zero, size);
        weapon.AddComponent<WeaponPickup>();

        GameObject pickupTrigger = Kit.Make("PickupTrigger", weapon.transform, null, LayerProp);
        // The trigger sphere of radius 0.5 is returned through trigger so WeaponSounds can give it
        // to the weapon.
        trigger = Kit.Sphere(pickupTrigger, Vector3.zero, 0.5f, true);

        // Muzzle z is half the length plus 0.1: a pistol of length 0.25 gets 0.225, just in front
        // of its box.
        muzzle = Kit.Make("Muzzle", weapon.transform, new Vector3(0f, 0.03f, size.z * 0.5f + 0.1f), LayerPropNonColliding).transform;

        GameObject model = Kit.Make("Model", weapon.transform, null, LayerPropNonColliding);
        Kit.Add<WeaponAnimator>(model,
            "_recoil", Range(5f, 10f),
            "_shakeAmount", 0.2f,
            "_shakeDuration", 0.1f,
            "_cameraRecoil", 1f);
        // The model's material takes the weapon's name, so each weapon type looks distinct.
        Paint(model, name);
        return weapon;
    }

    /// <summary>
    /// An instance method because it reads the instance sound banks, while WeaponFrame is static.
    /// </summary>
    private void WeaponSounds(Weapon weapon, Collider trigger)
    {
        Kit.Set(weapon, "_pickupTrigger", trigger);
        Kit.Set(weapon, "_pickupSound", _weaponPickup);
        Kit.Set(weapon, "_throwSound", _weaponThrow);
        Kit.Set(weapon, "_throwEnemyImpactSound", _weaponThrowImpact);
    }

    /// <summary>A short-lived effect prefab.</summary>
    private static GameObject Effect(string name, float lifeTime)
    {
        GameObject effect = Kit.Make(name, null, null, LayerEffect);
        Kit.Add<DestroyAfter>(effect, "_time", lifeTime);
        Paint(effect, name);
        return Kit.Prefab(effect);
    }

    private static GameObject Blood(string name)
    {
        GameObject blood = Kit.Make(name, null, null, LayerBlood);
        blood.AddComponent<BFX_BloodSettings>();
        Paint(blood, "Blood");
        return Kit.Prefab(blood);
    }

    /// <summary>A placeholder look: a renderer with a plain material of that name.</summary>
    public static Renderer Paint(GameObject gameObject, string material)
    {
        // Each call makes a new Material, so objects painted with the same name still get separate
        // materials.
        Renderer renderer = gameObject.AddComponent<Renderer>();
        renderer.sharedMaterial = new Material(material);
        return renderer;
    }

    /// <summary>An inspector FloatRange.</summary>
    public static FloatRange Range(float min, float max)
    {
        // FloatRange is a struct, so it is boxed first: Kit.Set then changes the boxed value, and
        // the cast copies the changed value back out instead of a copy that was never set.
        object range = new FloatRange();
        Kit.Set(range, "_min", min);
        Kit.Set(range, "_max", max);
        return (FloatRange)range;
    }
}
