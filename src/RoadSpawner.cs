/*
 * Extends the endless road with a trigger at the end of a section. The trigger fires once when the
 * player or a race AI car enters it, then builds the next section at the FrontLimit child's z. The
 * next prefab comes from a small state machine kept in Game: the current road type, how many
 * pieces of it have been laid, and the run length. These advance through one of five fixed theme
 * sequences chosen by GetSecuencia, and PrefabsList then supplies a random prefab of the resulting
 * type.
 */
using UnityEngine;

public class RoadSpawner : MonoBehaviour {

    /// <summary>
    /// Latches after the first spawn so this section never spawns twice.
    /// </summary>
    bool _collision;
    /// <summary>
    /// Counts qualifying trigger entries until the latch is set; only the first one spawns.
    /// </summary>
    int CollaiderControl;
	// Use this for initialization
	void Start () {
        _collision = false;
	}

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Advances Game's road-type state by one piece, then instantiates a random prefab of the
    /// resulting type at pos with this spawner's rotation. A run lasts exactly maxCounter pieces: a
    /// transition spawns the first with the count at 1, and later calls add one until the count
    /// equals the maximum. For example, entering Construction with maximum 3 lays Construction at
    /// counts 1, 2 and 3. The next call sees 3 == 3 and switches to City with maximum 5.
    /// </summary>
    private void spawnRoad(Vector3 pos)
    {
       
        // Both lookups run on every spawn and expect objects tagged PrefabsList and named Game to
        // exist.
        PrefabsList list = GameObject.FindWithTag("PrefabsList").GetComponent<PrefabsList>();
        Game game = GameObject.Find("Game").GetComponent<Game>();
        eRoadType type = game.getRoadType();
        // Pieces laid in the current run, and that run's length.
        int actualCounter = game.getRoadCount();
        int maxCounter = game.getMaxRoadCount();
        // Selects which transition table below applies; any value other than 0 to 4 leaves the
        // counters untouched and repeats the current type.
        int cluster = game.GetSecuencia();
        switch (cluster)
        {
            
            case 0:
                
                // Only exact equality ends a run; a count already past the maximum keeps climbing
                // and the type never changes.
                if (actualCounter == maxCounter)
                {
                    // Sequence 0 loops Field 10, FieldEnd 1, Construction 3, City 5, Port 1,
                    // Bridge 10, BridgeEnd 1, which is 31 pieces per lap. A type absent from a
                    // table keeps its type and maximum while the count restarts at 1.
                    switch (type)
                    {
                        case eRoadType.RoadField:
                            type = eRoadType.RoadFieldEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadFieldEnd:
                            type = eRoadType.RoadConstruction;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadConstruction:
                            type = eRoadType.RoadCity;
                            maxCounter = 5;
                            break;
                        case eRoadType.RoadCity:
                            type = eRoadType.RoadPort;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadPort:
                            type = eRoadType.RoadBridge;
                            maxCounter = 10;
                            break;
                        case eRoadType.RoadBridge:
                            type = eRoadType.RoadBridgeEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadBridgeEnd:
                            type = eRoadType.RoadField;
                            maxCounter = 10;
                            break;
                    }
                    // All three values are written back so the next spawner reads the new run; the
                    // count starts at 1 because the piece spawned now is its first.
                    game.setRoadType(type);
                    game.setMaxRoadCount(maxCounter);
                    game.setRoadCount(1);
                }
                else
                {
                    // Mid-run, only the count moves; type and maximum stay as read.
                    game.setRoadCount(actualCounter + 1);
                }
                break;
            case 1:
                
                if (actualCounter == maxCounter)
                {
                    // Sequence 1 prefixes the sequence-0 loop with FieldSem 2, FieldSem2 3,
                    // FieldSem3 2 and FieldSem4 1. It shortens Field to 2 and returns from
                    // BridgeEnd to FieldSem, for 31 pieces per lap.
                    switch (type)
                    {
                       
                        case eRoadType.RoadFieldSem:
                            type = eRoadType.RoadFieldSem2;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadFieldSem2:
                            type = eRoadType.RoadFieldSem3;
                            maxCounter = 2;
                            break;
                        case eRoadType.RoadFieldSem3:
                            type = eRoadType.RoadFieldSem4;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadFieldSem4:
                            type = eRoadType.RoadField;
                            maxCounter = 2;
                            break;
                        case eRoadType.RoadField:
                            type = eRoadType.RoadFieldEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadFieldEnd:
                            type = eRoadType.RoadConstruction;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadConstruction:
                            type = eRoadType.RoadCity;
                            maxCounter = 5;
                            break;
                        case eRoadType.RoadCity:
                            type = eRoadType.RoadPort;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadPort:
                            type = eRoadType.RoadBridge;
                            maxCounter = 10;
                            break;
                        case eRoadType.RoadBridge:
                            type = eRoadType.RoadBridgeEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadBridgeEnd:
                            type = eRoadType.RoadFieldSem;
                            maxCounter = 2;
                            break;

                    }
                    game.setRoadType(type);
                    game.setMaxRoadCount(maxCounter);
                    game.setRoadCount(1);
                }
                else
                {
                    game.setRoadCount(actualCounter + 1);
                }
                break;
            case 2:

                if (actualCounter == maxCounter)
                {
                    // Sequence 2 reaches Desert3, Bridge and BridgeEnd only when starting in
                    // Desert2, which no case here targets. From BridgeEnd the lap FieldSem 2,
                    // FieldSem4 1, City 2, Port 1, Field 8, FieldEnd 1 repeats, 15 pieces in all.
                    switch (type)
                    {
                        case eRoadType.RoadDesert2:
                            type = eRoadType.RoadDesert3;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadDesert3:
                            type = eRoadType.RoadBridge;
                            maxCounter = 10;
                            break;
                        case eRoadType.RoadBridge:
                            type = eRoadType.RoadBridgeEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadBridgeEnd:
                            type = eRoadType.RoadFieldSem;
                            maxCounter = 2;
                            break;
                        case eRoadType.RoadFieldSem:
                            type = eRoadType.RoadFieldSem4;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadFieldSem4:
                            type = eRoadType.RoadCity;
                            maxCounter = 2;
                            break;
                        case eRoadType.RoadCity:
                            type = eRoadType.RoadPort;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadPort:
                            type = eRoadType.RoadField;
                            maxCounter = 8;
                            break;
                        case eRoadType.RoadField:
                            type = eRoadType.RoadFieldEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadFieldEnd:
                            type = eRoadType.RoadFieldSem;
                            maxCounter = 2;
                            break;
                    }

                    game.setRoadType(type);
                    game.setMaxRoadCount(maxCounter);
                    game.setRoadCount(1);
                }
                else
                {
                    game.setRoadCount(actualCounter + 1);
                }
                break;
            case 3:

                if (actualCounter == maxCounter)
                {
                    // Sequence 3 loops Bridge 3, BridgeEnd 1, Forest 6, Construction 3, City 4,
                    // which is 17 pieces per lap.
                    switch (type)
                    {
                        case eRoadType.RoadCity:
                            type = eRoadType.RoadBridge;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadBridge:
                            type = eRoadType.RoadBridgeEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadBridgeEnd:
                            type = eRoadType.RoadForest;
                            maxCounter = 6;
                            break;
                        case eRoadType.RoadForest:
                            type = eRoadType.RoadConstruction;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadConstruction:
                            type = eRoadType.RoadCity;
                            maxCounter = 4;
                            break;


                    }

                    game.setRoadType(type);
                    game.setMaxRoadCount(maxCounter);
                    game.setRoadCount(1);
                }
                else
                {
                    game.setRoadCount(actualCounter + 1);
                }
                break;
            case 4:

                if (actualCounter == maxCounter)
                {
                    // Sequence 4 loops Bridge 3, BridgeEnd 1, City 6, Construction 3, BridgeDesert
                    // 4, BridgeDesertEnd 1, Forest 4, which is 22 pieces per lap.
                    switch (type)
                    {
                        case eRoadType.RoadForest:
                            type = eRoadType.RoadBridge;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadBridge:
                            type = eRoadType.RoadBridgeEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadBridgeEnd:
                            type = eRoadType.RoadCity;
                            maxCounter = 6;
                            break;
                        case eRoadType.RoadCity:
                            type = eRoadType.RoadConstruction;
                            maxCounter = 3;
                            break;
                        case eRoadType.RoadConstruction:
                            type = eRoadType.RoadBridgeDesert;
                            maxCounter = 4;
                            break;
                        case eRoadType.RoadBridgeDesert:
                            type = eRoadType.RoadBridgeDesertEnd;
                            maxCounter = 1;
                            break;
                        case eRoadType.RoadBridgeDesertEnd:
                            type = eRoadType.RoadForest;
                            maxCounter = 4;
                            break;
                    }

                    game.setRoadType(type);
                    game.setMaxRoadCount(maxCounter);
                    game.setRoadCount(1);
                }
                else
                {
                    game.setRoadCount(actualCounter + 1);
                }
                break;
        }
        
        // After a transition, type already holds the new type, so this piece opens the new run.
        GameObject spawnedRoad = list.getRandomRoad(type);
        Instantiate(spawnedRoad, pos, this.gameObject.transform.rotation);

    }

    /// <summary>
    /// The entering car must be the player or a race AI car; _collision and the count check both
    /// ensure only the first such entry spawns.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!_collision)
        {
            if (other.gameObject.tag == "PlayerCar"|| other.gameObject.tag == "IACarRace")
            {
                CollaiderControl += 1;
                if (CollaiderControl == 1)
                {
                    _collision = true;
                    // The new section starts at FrontLimit's z and keeps this spawner's x and y,
                    // so sections join end to end along z.
                    Transform limit = this.transform.FindChild("FrontLimit");
                    Vector3 pos = new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, limit.transform.position.z);
                    spawnRoad(pos);
                }
            }
        }
    }
}
