/// <summary>
/// Kinds of box dropped into a parking slot: a timed gift, a bought car, or a rare box opened by
/// ad or diamonds. The names are used in the box objects' names.
/// </summary>
public enum Boxtype
{
    Give,
    Buy,
    Rare,
}
