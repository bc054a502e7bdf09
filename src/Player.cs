using UnityEngine;

/// <summary>
/// The player's car, on the object tagged "Player". It drives while a game is active, at the
/// selected car's speed, steering between the road's edges, and picks up coins, boosts and traffic.
/// </summary>
public class Player : MonoBehaviour
{
    // Speed and steering rate, in units a second, of a car whose stats are full
    public float TopSpeed = 20.0f;
    public float TopSteering = 10.0f;
    public float BoostTime = 3.0f;

    private float speed;
    private float steering;
    private int armour;
    private float boostLeft;
    private bool driving = false;
    private Vector3 startPosition;

    void Awake()
    {
        startPosition = transform.position;
    }

    // Reached through the "GameActive" broadcast; the run uses the selected car's stats
    void GameActive()
    {
        CarData car = Resources.LoadAll<CarData>("CarData")[Game_Play_Logic.GPL.CarToUse];
        speed = TopSpeed * car.GetSpeed();
        steering = TopSteering * car.GetHandling();
        // One traffic hit is survived for each armour level
        armour = car.ArmourCounter;
        driving = true;
    }

    void MenuActive()
    {
        driving = false;
    }

    void CarsStop()
    {
        driving = false;
    }

    void ResetAll()
    {
        transform.position = startPosition;
        boostLeft = 0;
    }

    void FixedUpdate()
    {
        if (!driving)
        {
            return;
        }
        boostLeft -= Time.deltaTime;

        float forward = speed;
        if (boostState())
        {
            forward *= 1.5f;
        }
        else if (slowDownState())
        {
            forward *= 0.5f;
        }

        float sideways = 0;
        if (Game_Play_Logic.GPL.SteeringPosition == SteeringState.Left)
        {
            sideways = -steering;
        }
        else if (Game_Play_Logic.GPL.SteeringPosition == SteeringState.Right)
        {
            sideways = steering;
        }

        Vector3 position = transform.position + new Vector3(sideways, 0, forward) * Time.deltaTime;
        position.x = Mathf.Clamp(position.x, -Game_Play_Logic.GPL.SteeringEnd, Game_Play_Logic.GPL.SteeringEnd);
        transform.position = position;
    }

    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "Coin":
                Game_Play_Logic.GPL.addCoins(1);
                break;
            case "Boost":
                boostLeft = BoostTime;
                break;
            case "Traffic":
                if (armour > 0)
                {
                    armour--;
                }
                else
                {
                    driving = false;
                    Game_System_Logic.GSL.PlayerCrashed();
                }
                break;
            default:
                return;
        }
        // The item goes back to the pool
        other.gameObject.SetActive(false);
    }

    public bool boostState()
    {
        return boostLeft > 0;
    }

    public bool slowDownState()
    {
        return Game_Play_Logic.GPL.BrakeInput;
    }
}
