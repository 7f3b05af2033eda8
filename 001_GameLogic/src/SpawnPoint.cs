/*
 * Scene component that only holds a public int area; Start is empty.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    public int area;

    void Start()
    {
    }
}
