using System.Collections.Generic;
using UnityEngine;

public class Road : MonoBehaviour
{
    public GameObject roadPrefab;
    public Vector3 lastPos;
    public float offset = 0.707f;
    // every part made, oldest first; CharController removes them from index i on
    public List<GameObject> roads = new List<GameObject>();
    public bool isBuilded;
    public int i;
    public int ii;

    /// <summary>
    /// Lays the next part one diagonal step ahead, to the right or to the left at random. A part now and
    /// then carries a crystal; once the ball has passed the first part, one without a crystal more rarely
    /// carries a trap, so the first stretch is safe.
    /// </summary>
    public void CreateNewRoadPart()
    {
        Vector3 spawnPos;
        if (Random.Range(0, 2) == 0)
        {
            spawnPos = new Vector3(lastPos.x + offset, lastPos.y, lastPos.z + offset);
        }
        else
        {
            spawnPos = new Vector3(lastPos.x - offset, lastPos.y, lastPos.z + offset);
        }

        GameObject part = Instantiate(roadPrefab, spawnPos, Quaternion.identity);
        roads.Add(part);
        lastPos = part.transform.position;

        if (Random.Range(0, 4) == 0)
        {
            part.transform.Find("Crystal").gameObject.SetActive(true);
        }
        else if (isBuilded && Random.Range(0, 8) == 0)
        {
            part.transform.Find("Trap").gameObject.SetActive(true);
        }
    }
}
