/*
 * Models a room as an axis-aligned XZ box whose corner is the transform position and whose size is
 * the local scale. Each room tracks its registered enemies and reports itself cleared when none of
 * them is alive. RoomNetwork groups rooms that are connected, and Combine merges one group into
 * another when a door between them opens.
 */
using System.Collections.Generic;
using UnityEngine;

[SelectionBase]
public class Room : MonoBehaviour
{
    #region Private Fields

    private RoomNetwork _network;
    private bool _isCleared;

    private List<Enemy> _enemies = new List<Enemy>();

    private Vector3? _navMeshCenter;

    #endregion

    #region Public Properties

    public Vector3 Center
    {
        // The position is the box's minimum corner, so the centre is half the scale further along.
        // For example, position (4,0,2) with scale (6,1,10) gives (7,0,7).
        get { return transform.position + new Vector3(transform.localScale.x, 0, transform.localScale.z) * 0.5f; }
    }

    public RoomNetwork Network
    {
        get { return _network; }
    }

    public bool IsCleared
    {
        get { return _isCleared; }
    }

    #endregion
	#region Public API

	public void SetNetwork(RoomNetwork network)
    {
        _network = network;
    }

    public void RegisterEnemy(Enemy enemy)
    {
        _enemies.Add(enemy);
    }

	#endregion

	#region MonoBehaviour Methods

	private void Update()
    {
        // The cleared state is recomputed every frame. A room with no registered enemies counts as
        // cleared.
        _isCleared = true;

        for(int i = 0; i < _enemies.Count; i++)
        {
            if(_enemies[i].Health.IsAlive)
            {
                _isCleared = false;
                break;
            }
        }
    }

    #endregion

    #region Public API

    public void Open()
    {
        SingletonBehaviour<Music>.Instance.OnRoomOpened(this);
    }

    public Vector3 GetNavmeshCenter()
    {
        // The result is computed once and cached. It samples the nav mesh within 3 units of
        // Center; if that fails, it falls back to Center itself and logs an error.
        if(!_navMeshCenter.HasValue)
        {
            UnityEngine.AI.NavMeshHit hit;
            if(UnityEngine.AI.NavMesh.SamplePosition(Center, out hit, 3, UnityEngine.AI.NavMesh.AllAreas))
            {
                _navMeshCenter = hit.position.WithY(0);
            }
            else
            {
                _navMeshCenter = Center;
                Debug.LogError("Room is not baked into nav mesh?");
            }
        }

        return _navMeshCenter.Value;
    }

    public bool Contains(Vector3 point)
    {
        // The test uses X and Z only and ignores height. The bounds are inclusive, so a point on a
        // shared wall matches both rooms, and RoomManager.GetRoom returns whichever of them comes
        // first.
        if (point.x < transform.position.x)
        {
            return false;
        }

        if (point.z < transform.position.z)
        {
            return false;
        }

        if (point.x > transform.position.x + transform.localScale.x)
        {
            return false;
        }

        if (point.z > transform.position.z + transform.localScale.z)
        {
            return false;
        }

        return true;
    }

    #endregion

    #region Editor

    private void OnDrawGizmosSelected()
    {
        // Each time gizmos are drawn while the room is selected in the editor, its position and
        // scale are snapped with Rounded, and the position is flattened with WithY(0).
        transform.position = transform.position.Rounded().WithY(0);
        transform.localScale = transform.localScale.Rounded().WithY(1);
    }

    #endregion
}

public class RoomNetwork
{
    public List<Room> Rooms = new List<Room>();
    public int Index = -1;

    /// <summary>
    /// Every room in other is repointed to this network and appended to this list. The other list
    /// itself is left unchanged. A room that is already present is reported as an error rather than
    /// added twice.
    /// </summary>
    public void Combine(RoomNetwork other)
    {
        for (int i = 0; i < other.Rooms.Count; i++)
        {
            other.Rooms[i].SetNetwork(this);

            if (!Rooms.Contains(other.Rooms[i]))
            {
                Rooms.Add(other.Rooms[i]);
            }
            else
            {
                Debug.LogError("Room belongs to multiple networks!");
            }
        }
    }
}
