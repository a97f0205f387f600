/// <summary>
/// Training kinds; each is an index into Stuff.Train.
/// </summary>
public enum TrainType
{
    Code,
    Design,
    Art
}
