/// <summary>
/// Where the car is steering, set by Game_Play_Logic each frame.
/// </summary>
public enum SteeringState
{
    Forward,
    Left,
    Right
}
