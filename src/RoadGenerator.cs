using System.Collections.Generic;
using DestroyIt;
using UnityEngine;

/// <summary>
/// An endless road: Pieces pieces end to end from the player on, each piece the player has passed
/// moving to the front.
/// </summary>
public class RoadGenerator : MonoBehaviour
{
    public GameObject RoadPiece;
    public int Pieces = 6;
    public float PieceLength = 30.0f;

    private List<GameObject> track = new List<GameObject>();

    public bool CreateInitialRoadway()
    {
        float start = PlayerZ();
        for (int i = 0; i < Pieces; i++)
        {
            track.Add(ObjectPool.Instance.Spawn(RoadPiece, new Vector3(0, 0, start + i * PieceLength), Quaternion.identity));
        }
        return true;
    }

    public void GPL_Update()
    {
        GameObject first = track[0];
        if (first.transform.position.z + PieceLength < PlayerZ())
        {
            first.transform.position = track[track.Count - 1].transform.position + Vector3.forward * PieceLength;
            track.RemoveAt(0);
            track.Add(first);
        }
    }

    public bool RemoveAllTrack()
    {
        // Back to the pool
        foreach (GameObject piece in track)
        {
            piece.SetActive(false);
        }
        track.Clear();
        return true;
    }

    private float PlayerZ()
    {
        return GameObject.FindGameObjectWithTag("Player").transform.position.z;
    }
}
