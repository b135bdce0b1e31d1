/// <summary>
/// Vehicle states with explicit int values 0 to 3, so a stored number casts back.
/// </summary>
public enum VehicleStatus : int
{
    EmptyOff = 0,
    EmptyOn = 1,
    AI = 2,
    Player = 3
}
