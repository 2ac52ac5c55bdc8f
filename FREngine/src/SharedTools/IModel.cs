namespace SharedTools
{
    /// <summary>
    /// The model EngineHolder holds for the classification engine.
    /// </summary>
    public interface IModel
    {
    }
}
