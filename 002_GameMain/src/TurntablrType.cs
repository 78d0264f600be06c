/// <summary>
/// Turntable prizes in wheel slot order: TurntableUIForm casts the slot index straight to this
/// type.
/// </summary>
public enum TurntablrType
{
    Diamond,
    Car,
    Speed_2,
    Income_5,
    Income_5min,
    Income_4Hour,
}
