/// <summary>
/// What the progress screen is showing.
/// </summary>
public enum ProcessingType
{
    Making,
    Researching,
    Trainning
}
