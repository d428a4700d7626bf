/*
 * Component whose Start and Update callbacks run no code.
 */
using UnityEngine;
using GameSparks.RT;
using GameSparks.Core;

public class OnlineManager : MonoBehaviour
{
    void Start()
    {

    }
  
    void Update()
    {
    }
}
