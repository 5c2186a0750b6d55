/*
 * Drives a camera's local rotation each LateUpdate from a list of timed shakes plus a recoil kick.
 * AddShake and SetShake queue Shake entries that hold full strength for their duration and then
 * fade. LateUpdate drops entries that have faded to zero and takes the strongest magnitude and
 * frequency. It then advances per-axis noise time and combines recoil pitch with noisy pitch, yaw
 * and roll. When no shake and no recoil remain, it instead eases local position and rotation back
 * to rest. A Camera must be on the same GameObject, since Awake fetches it and every rotation goes
 * through it.
 */
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    /// <summary>
    /// A new shake's frequency is its magnitude times this value; for example, magnitude 0.5 gives
    /// 2 with the default of 4.
    /// </summary>
    [SerializeField]
    private float _frequencyScale = 4f;
    /// <summary>
    /// Used both as the fade rate of each shake after its duration and as the rate of easing back
    /// to rest.
    /// </summary>
    [SerializeField]
    private float _dampingScale = 1f;
    /// <summary>
    /// Per-axis degree scales, multiplied by the total magnitude and the noise value for that axis.
    /// </summary>
    [SerializeField]
    private float _maxRoll = 10f;
    [SerializeField]
    private float _maxPitch = 5f;
    [SerializeField]
    private float _maxYaw = 5f;
    
    private readonly List<Shake> _shakes = new List<Shake>();
    /// <summary>
    /// Separate noise inputs per axis, randomly offset in Awake so the three axes do not follow the
    /// same curve.
    /// </summary>
    private Vector3 _time;
    private Camera _camera;
    
    /// <summary>
    /// AddRecoil raises the target; LateUpdate decays the target toward zero while the current
    /// value chases it.
    /// </summary>
    private float _targetRecoil;
    private float _currentRecoil;

    private void Awake()
    {
        _time = new Vector3(Random.value, Random.value, Random.value);
        _camera = GetComponent<Camera>();
    }

    public void AddShake(float magnitude, float duration)
    {
        // Non-positive magnitudes are ignored, so SetShake with 0 only clears the list.
        if (magnitude > 0f)
            _shakes.Add(new Shake(magnitude, magnitude * _frequencyScale, _dampingScale, duration));
    }
    
    public void AddRecoil(float recoil, float maxRecoil = Mathf.Infinity)
    {
        // Accumulates recoil but caps the sum; for example, target 4 plus 3 with a cap of 5 gives
        // 5.
        _targetRecoil = Mathf.Min(_targetRecoil + recoil, maxRecoil);
    }

    /// <summary>
    /// With the default infinite duration, the elapsed time never exceeds it, so the shake stays at
    /// full strength until cleared.
    /// </summary>
    public void SetShake(float magnitude, float duration = Mathf.Infinity)
    {
        _shakes.Clear();
        AddShake(magnitude, duration);
    }
    
    public void StopShaking(bool instantly)
    {
        _shakes.Clear();
        // If not instant, LateUpdate eases the position and rotation back to rest.
        if (instantly)
        {
            _camera.transform.localPosition = Vector3.zero;
            _camera.transform.localRotation = Quaternion.identity;
        }
    }

    void LateUpdate()
    {
        var camTransform = _camera.transform;
        var totalMagnitude = 0f;
        var totalFrequency = 0f;

        for (var i = 0; i < _shakes.Count; i++)
        {
            var shake = _shakes[i];
            var magnitude = shake.GetCurrentMagnitude();
            var frequency = shake.GetCurrentFrequency();

            if (magnitude <= 0f)
            {
                _shakes.RemoveAt(i);
                // Steps the index back so the entry shifted into slot i by RemoveAt is not
                // skipped.
                i--;
            }
            else
            {
                // Shakes do not add up: the largest magnitude and the highest frequency win, even
                // when they come from different shakes.
                if (magnitude > totalMagnitude)
                {
                    totalMagnitude = magnitude;
                }

                if (frequency > totalFrequency)
                {
                    totalFrequency = frequency;
                }
            }
        }

        // Runs when there is no shake or recoil. The position and rotation are eased home here.
        if (totalMagnitude <= 0f && _targetRecoil <= 0f)
        {
            // A per-frame fraction of deltaTime × _dampingScale gives exponential easing; at 60
            // fps with scale 1, about 1.7% of the remaining offset goes each frame.
            camTransform.localPosition = Vector3.Lerp(camTransform.localPosition, Vector3.zero, Time.deltaTime * _dampingScale);
            camTransform.localRotation = Quaternion.Slerp(camTransform.localRotation, Quaternion.identity, Time.deltaTime * _dampingScale);
            return;
        }
        
        // Each frame the current recoil moves 8×dt of the way toward the target while the target
        // loses 3×dt, so a kick rises quickly and then settles.
        _currentRecoil = Mathf.Lerp(_currentRecoil, _targetRecoil, Time.deltaTime * 8f);
        _targetRecoil = Mathf.Lerp(_targetRecoil, 0f, Time.deltaTime * 3f);
        
        // Noise time advances by the frequency, so a higher frequency moves through the noise
        // faster and the shake jitters quicker.
        _time.x += Time.deltaTime * totalFrequency;
        _time.y += Time.deltaTime * totalFrequency;
        _time.z += Time.deltaTime * totalFrequency;

        var yaw = _maxYaw * totalMagnitude * Noise.GetPerlin(_time.x);
        var pitch = _maxPitch * totalMagnitude * Noise.GetPerlin(_time.y);
        var roll = _maxRoll * totalMagnitude * Noise.GetPerlin(_time.z);
        
        // Recoil pitches the camera up (negative X) before the noise rotation is applied; this
        // path leaves local position untouched.
        camTransform.localRotation = Quaternion.Euler(-_currentRecoil, 0f, 0f) * Quaternion.Euler(pitch, yaw, roll);
    }

    /// <summary>
    /// Stores one shake's settings and the Time.time at creation; its strength is constant until
    /// the duration passes, then falls linearly to zero.
    /// </summary>
    private struct Shake
    {
        private float _magnitude;
        private float _frequency;
        private float _duration;
        private float _startTime;
        private float _damping;
        
        public Shake(float magnitude, float frequency, float damping, float duration)
        {
            _magnitude = magnitude;
            _frequency = frequency;
            _duration = duration;
            _damping = damping;
            _startTime = Time.time;
        }

        public float GetCurrentMagnitude()
        {
            var duration = Time.time - _startTime;

            // Fades over duration/damping seconds after the duration ends. For example, with
            // duration 0.5 and damping 1, 0.75 s elapsed gives half strength and 1.0 s gives zero.
            // With duration 0, the infinite t is clamped by Lerp, so the shake reads zero on the
            // first frame after it starts.
            if (duration > _duration)
                return Mathf.Lerp(_magnitude, 0f, (duration - _duration) * _damping / _duration);

            return _magnitude;
        }
        
        public float GetCurrentFrequency()
        {
            // Follows the same timing as the magnitude, so frequency falls alongside strength.
            var duration = Time.time - _startTime;

            if (duration > _duration)
                return Mathf.Lerp(_frequency, 0f, (duration - _duration) * _damping / _duration);

            return _frequency;
        }
    }
}
