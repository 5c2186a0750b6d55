/*
 * A singleton that collects every Room and Door in the scene during Awake and groups the rooms
 * into networks. Two rooms share a network when a complete nav-mesh path runs from one centre to
 * the other without crossing any door. Door.Explode later merges networks as doors open. GetRoom
 * and the same-network queries read the arrays filled here, so they only give useful answers after
 * this Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomManager : SingletonBehaviour<RoomManager>
{
    private Room[] _rooms;
    private Door[] _doors;
    private UnityEngine.AI.NavMeshPath _path;

    protected override void Awake()
    {
        base.Awake();

        _rooms = FindObjectsOfType<Room>();
        _doors = FindObjectsOfType<Door>();
        _path = new UnityEngine.AI.NavMeshPath();

        CalculateRoomNetworks();
    }

    public Room GetRoom(Vector3 point)
    {
        for (int i = 0; i < _rooms.Length; i++)
        {
            if (_rooms[i].Contains(point))
            {
                return _rooms[i];
            }
        }

        return null;
    }

    /// <summary>
    /// This assumes that a already has a network, which CalculateRoomNetworks gives to every room
    /// found in Awake.
    /// </summary>
    public bool AreRoomsInSameNetwork(Room a, Room b)
    {
        return a.Network.Rooms.Contains(b);
    }

    public bool ArePointsInSameNetwork(Vector3 a, Vector3 b)
    {
        Room roomA = GetRoom(a);
        Room roomB = GetRoom(b);

        // It returns false when either point lies outside every room.
        return roomA != null && roomB != null && roomA.Network.Rooms.Contains(roomB);
    }

    private void CalculateRoomNetworks()
    {
        // This is a greedy grouping. Each pass takes the first unassigned room as a seed and pulls
        // in every remaining room that has a door-free, complete path from that seed's nav-mesh
        // centre. A room is joined only by a path from the seed itself, not by a path through
        // another member.
        List<Room> unAssignedRooms = new List<Room>(_rooms);
        List<RoomNetwork> networks = new List<RoomNetwork>();

        while(unAssignedRooms.Count > 0)
        {
            RoomNetwork network = new RoomNetwork();
            Room networkSeed = unAssignedRooms[0];

            networks.Add(network);
            networkSeed.SetNetwork(network);
            network.Rooms.Add(networkSeed);
            unAssignedRooms.RemoveAt(0);

            for (int i = 0; i < unAssignedRooms.Count; i++)
            {
                if( UnityEngine.AI.NavMesh.CalculatePath(networkSeed.GetNavmeshCenter(), unAssignedRooms[i].GetNavmeshCenter(), UnityEngine.AI.NavMesh.AllAreas, _path) && _path.status == UnityEngine.AI.NavMeshPathStatus.PathComplete && !PathPassesThroughDoor(_path))
                {
                    unAssignedRooms[i].SetNetwork(network);
                    network.Rooms.Add(unAssignedRooms[i]);
                    unAssignedRooms.RemoveAt(i);
                    // Stepping back after RemoveAt keeps the loop from skipping the element that
                    // shifted into slot i.
                    i--;
                }
            }
        }

        for (int i = 0; i < networks.Count; i++)
        {
            // Indices follow creation order, starting at 0. A value of -1 marks a network not
            // built here.
            networks[i].Index = i;
        }
    }

    private bool PathPassesThroughDoor(UnityEngine.AI.NavMeshPath path)
    {
        // Each path segment is tested in the XZ plane against a 2-unit segment centred on each
        // door and running along its right axis (position ± right). The path counts as crossing a
        // door at the first intersection it finds.
        for(int i = 0; i < path.corners.Length - 1; i++)
        {
            var pathLine = new Line2(path.corners[i].ToVector2XZ(), path.corners[i + 1].ToVector2XZ());

            for(int d = 0; d < _doors.Length; d++)
            {
                var a = _doors[d].transform.position + _doors[d].transform.right;
                var b = _doors[d].transform.position - _doors[d].transform.right;

                if(MathUtils.LineSegmentsIntersect(pathLine, new Line2(a.ToVector2XZ(), b.ToVector2XZ()), false))
                {
                    return true;
                }
            }
        }

        return false;
    }


}
