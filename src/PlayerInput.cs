/*
 * Reads keyboard and mouse every frame and drives the player. While the pause menu shows, only
 * Escape is handled: it closes the menu, shows the HUD, relocks the cursor and turns the diegetic
 * camera back on. Otherwise mouse look runs first. A living player gets triggers, WASD, jump,
 * kick, throw and editor-only cheats. A dead player can restart the scene with a click. Escape
 * opens the pause menu and undoes each of those steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerInput : MonoBehaviour
{
    private Player _player;

    private PlayerMelee _melee;

    [SerializeField]
    private Vector2 _mouseSensitivity = new Vector2(0.8f, 0.8f);
    
    [SerializeField]
    private Vector2 _mouseSmoothing = new Vector2(3f, 3f);
    private Vector2 _mouseDeltaSmoothed;

    /// <summary>
    /// Static, so all instances share it. Cursor.lockState is set from it at the top of Update, so
    /// a change made later in the frame takes effect on the next frame.
    /// </summary>
    private static bool _lockCursor;

    private void Awake()
    {
        _player = GetComponent<Player>();
        _melee = GetComponentInChildren<PlayerMelee>();
        _lockCursor = true;
        Cursor.visible = false;
    }

    private void Update()
    {
        Cursor.lockState = _lockCursor ? CursorLockMode.Locked : CursorLockMode.None;

        if (SingletonBehaviour<PauseMenu>.Instance.IsShowing)
        {
            Cursor.visible = true;

            if (Keyboard.GetKeyDown(KeyCode.Escape))
            {
                SingletonBehaviour<PauseMenu>.Instance.Hide();
                SingletonBehaviour<HUD>.Instance.Show();
                _lockCursor = true;
                PlayerManager.LocalPlayer.Camera.DiegeticCamera.enabled = true;
            }
        }
        else
        {
            MouseLook();

            Vector3 moveDir = Vector3.zero;

            if (_player.Health.IsAlive)
            {
                // Triggers need a locked cursor, so the click that relocks an unlocked cursor (see
                // the button-up check below) does not also fire. They are also ignored during the
                // first 0.5 s of level time.
                if (Cursor.lockState == CursorLockMode.Locked && GameManager.LevelTime > 0.5f)
                {
                    if (_player.HasWeapon && Mouse.GetButtonDown(Mouse.Button.LeftMouse))
                    {
                        _player.Weapon.PullTrigger();
                    }

                    if (_player.HasWeapon && Mouse.GetButtonUp(Mouse.Button.LeftMouse))
                    {
                        _player.Weapon.ReleaseTrigger();
                    }
                }

                // Keys add unit vectors and opposite keys cancel. The sum is passed on as is, so
                // W+D gives (1,0,1).
                if (Input.GetKey(KeyCode.W))
                    moveDir += Vector3.forward;

                if (Input.GetKey(KeyCode.A))
                    moveDir += Vector3.left;

                if (Input.GetKey(KeyCode.S))
                    moveDir += Vector3.back;

                if (Input.GetKey(KeyCode.D))
                    moveDir += Vector3.right;

                if (Input.GetKeyDown(KeyCode.Space))
                    _player.Movement.TryJump();

                if (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.E))
                    _melee.TryAttack();

                if (_player.HasWeapon && Mouse.GetButtonDown(Mouse.Button.RightMouse))
                    _player.ThrowWeapon();

                // Editor-only cheats: R refills ammo when infinite ammo is on, and C completes the
                // level.
                if (Runtime.IsEditor && Input.GetKeyDown(KeyCode.R) && SingletonBehaviour<Cheats>.Instance.InfiniteAmmo && _player.HasWeapon)
                    _player.Weapon.AmmoStorage.ReplenishAmmo();
                
                if (Runtime.IsEditor && Input.GetKeyDown(KeyCode.C))
                    SingletonBehaviour<GameManager>.Instance.CompleteLevel();
            }
            else
            {
                // Restart needs more than 1 s since the last damage; dying at t=10 means clicks
                // before t=11 are ignored.
                if (Mouse.GetButtonDown(Mouse.Button.LeftMouse) && Time.time - _player.Health.LastDamageTime > 1f)
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }
            }

            // Move is called on every unpaused frame, with a zero vector when dead or with no keys
            // held.
            _player.Movement.Move(moveDir);

            // The pause and unpause checks are in separate branches of one if/else, so a single
            // Escape press cannot open and close the menu in the same frame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _lockCursor = false;
                SingletonBehaviour<PauseMenu>.Instance.Show();
                SingletonBehaviour<HUD>.Instance.Hide();
                PlayerManager.LocalPlayer.Camera.DiegeticCamera.enabled = false;
            }

            // Releasing the left button relocks the cursor, for example after the menu left it
            // unlocked.
            if (Mouse.GetButtonUp(Mouse.Button.LeftMouse))
            {
                _lockCursor = true;
            }
        }
    }

    private void MouseLook()
    {
        if (Cursor.lockState == CursorLockMode.Locked)
        {
            Cursor.visible = false;

            // Y is negated unless InvertMouse is set, because a positive x Euler angle pitches the
            // camera down.
            Vector2 mouseDelta = new Vector2(Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y") * (GameSettings.InvertMouse ? 1f : -1f));

            // Get settings from the user
            float sensitivity = Mathf.Lerp(0.1f, 1.5f, GameSettings.MouseSensitivity);

            // Construct the rotation
            mouseDelta = Vector2.Scale(mouseDelta, new Vector2(_mouseSensitivity.x * _mouseSmoothing.x * sensitivity, _mouseSensitivity.y * _mouseSmoothing.y * sensitivity));
            // Input is scaled up by the smoothing factor, then blended in at 1/smoothing. With
            // smoothing 3, one frame of input d gives 3d, and the lerp from 0 yields d. The next
            // idle frame still gives 2/3 d, so motion eases out.
            _mouseDeltaSmoothed.x = Mathf.Lerp(_mouseDeltaSmoothed.x, mouseDelta.x, 1f / _mouseSmoothing.x);
            _mouseDeltaSmoothed.y = Mathf.Lerp(_mouseDeltaSmoothed.y, mouseDelta.y, 1f / _mouseSmoothing.y);

            // eulerAngles returns values in [0,360), so looking up is near 360 and looking down is
            // near 90.
            float verticalRotation = _player.Camera.transform.eulerAngles.x + _mouseDeltaSmoothed.y;
            float horizontalRotation = _player.Camera.transform.eulerAngles.y + _mouseDeltaSmoothed.x;

            // Make sure the player can't flip up and down
            if (verticalRotation > 90f && verticalRotation < 270f)
            {
                // Pitch between 90 and 270 snaps to the nearer limit. 100 becomes 90 and 200
                // becomes 270; an exact 180 is not strictly closer to 90, so it becomes 270.
                if (Mathf.Abs(verticalRotation - 90f) < Mathf.Abs(verticalRotation - 270f))
                {
                    verticalRotation = 90f;
                }
                else
                {
                    verticalRotation = 270f;
                }
            }

            // Apply rotations
            _player.Camera.transform.rotation = Quaternion.Euler(verticalRotation, horizontalRotation, 0f);
            // The body turns only in yaw; pitch stays on the camera.
            _player.Rigidbody.transform.rotation = Quaternion.Euler(0f, horizontalRotation, 0f);
        }
        else
        {
            Cursor.visible = true;
        }
    }
}
