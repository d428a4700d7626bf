/*
 * Drives a runner race along +Z: the player moves toward a target position, the camera eases after
 * it, buildings recycle ahead of the camera, and ghost racers replay leaderboard finishing times.
 * Awake sets up the scene, then Init places the goal and ghosts. ReadyGame ramps the camera up,
 * StartGame begins the race, and each NextStep advances the player one step; Update applies all
 * motion every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaceManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last RaceManager to wake is the one other code reaches.
    /// </summary>
    public static RaceManager instance;

    public Transform playerTransform;
    public GameObject playerPrefab;
    public GameObject ghostPrefab;

    Camera camera;
    public Vector3 followOffset;
    private List<Transform> sceneBuildings = new List<Transform>();
    private List<GhostData> ghosts = new List<GhostData>();

    public bool started = false;

    public GameObject goalPrefab;
    public GameObject buildingPrefab;
    private float cameraFollowSpeed;

    private const int spawnBuildingCount = 10;
    private const float spawnSeperation = 50f;
    private float nextSpawnZ;
    private float nextMoveZ;
    private int movePointer;

    private int stepCount;
    private float goalDistance;

    private const float stepDistance = 75f;
    private const float stepMoveSpeed = 0.25f;
    private int currentStep;
    private float targetPosition;
    private float currentTime;

    void Awake()
    {
        // Both spawn and move markers end up at -100: the spawn rows below begin at z -100, and
        // the first recycle happens once the camera passes z -100.
        instance = this;
        camera = Camera.main;
        nextSpawnZ = 0f;
        nextMoveZ = nextSpawnZ -= 100;

        movePointer = 0;
        // This overwrites any player Transform assigned in the Inspector.
        playerTransform = Instantiate(playerPrefab).transform;
        // Builds ten rows of paired buildings, 50 apart, from z -100 to z 350, leaving nextSpawnZ
        // at 400; pairs are stored consecutively, which CheckMoveBuilding relies on.
        for (int i = 0; i < spawnBuildingCount; i++)
        {
            for (int j = -1; j <= 1; j += 2)
            {
                GameObject building = Instantiate(buildingPrefab);
                // j is -1 then 1, mirroring the prefab's x to both sides of the track.
                building.transform.position = new Vector3(buildingPrefab.transform.position.x * j, buildingPrefab.transform.position.y, nextSpawnZ);
                sceneBuildings.Add(building.transform);
            }
            nextSpawnZ += spawnSeperation;
        }
    }

    public void Init(int noOfStep)
    {
        stepCount = noOfStep;
        // For example, 10 steps put the goal at z 750.
        goalDistance = stepCount * stepDistance;

        Instantiate(goalPrefab, new Vector3(0f, 0f, goalDistance), Quaternion.identity);
        foreach (LeaderboardData.LeaderboardEntry entry in LeaderboardData.instance.leaderboard)
        {
            GhostData ghost = new GhostData();
            Transform trans = Instantiate(ghostPrefab).transform;
            ghost.transform = trans;
            // Random lateral offset between 1 and 4 on a random side keeps ghosts off the player's
            // lane.
            trans.position = new Vector3(Random.Range(1f, 4f) * (Random.value > 0.5f ? 1 : -1), 0f, 0f);
            ghost.name = entry.userName;
            trans.GetComponentInChildren<TextMesh>().text = ghost.name;
            ghost.school = entry.schoolName;
            // The score is divided by 1000 and treated as the ghost's finish time, measured in
            // PlayerBoard.inGameTime units.
            ghost.time = (float)(entry.score / 1000d);
            ghosts.Add(ghost);
        }
    }

    void CheckMoveBuilding()
    {
        // A loop rather than an if, so several rows recycle if the camera jumps far in one frame.
        // For example, with the camera at z -90, the pair at -100 moves to 400, nextSpawnZ becomes
        // 450, and nextMoveZ becomes -50.
        while (camera.transform.position.z > nextMoveZ)
        {
            // movePointer walks the list as a ring, always moving the two oldest buildings, one
            // row.
            for (int i = 0; i < 2; i++)
            {
                Vector3 nextPosition = sceneBuildings[movePointer].position;
                nextPosition.z = nextSpawnZ;
                sceneBuildings[movePointer].transform.position = nextPosition;
                movePointer++;
                if (movePointer >= sceneBuildings.Count)
                {
                    movePointer = 0;
                }
            }
            nextSpawnZ += spawnSeperation;
            nextMoveZ += spawnSeperation;
        }
    }

    public IEnumerator ReadyGame()
    {
        cameraFollowSpeed = 0f;
        // Raises follow speed from 0 to 3 at 1.5 per second, about two seconds. If StartGame sets
        // it to 20 first, the loop exits.
        while (cameraFollowSpeed < 3f)
        {

            cameraFollowSpeed += Time.deltaTime * 1.5f;
            yield return new WaitForEndOfFrame();
        }
    }
    public void StartGame()
    {
        started = true;
        cameraFollowSpeed = 20f;
    }

    public void NextStep()
    {
        currentStep++;
        targetPosition += stepDistance;
    }

    void Update()
    {
        // A follow speed of 0 leaves the camera still. Higher values close a larger fraction of
        // the gap per frame.
        camera.transform.position = Vector3.Lerp(camera.transform.position, playerTransform.position + followOffset, cameraFollowSpeed * Time.deltaTime);

        // Closes 4×deltaTime of the remaining gap each frame, about 7% at 60 fps. A frame longer
        // than 0.25 s snaps the player onto the target.
        playerTransform.position = Vector3.Lerp(playerTransform.position, new Vector3(0f, 0f, targetPosition), Time.deltaTime / stepMoveSpeed);

        if (started)
        {
            CheckMoveBuilding();
            foreach (GhostData ghost in ghosts)
            {
                // Mathf.Lerp clamps its fraction, so a ghost halfway through its time sits at half
                // the goal distance and stops at the goal.
                ghost.transform.position = new Vector3(ghost.transform.position.x, 0f, Mathf.Lerp(0f, goalDistance, PlayerBoard.inGameTime / ghost.time));
            }
        }
    }

    public class GhostData
    {
        public string name;
        public string school;
        public float time;
        public Transform transform;
    }
}
