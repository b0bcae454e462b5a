namespace ni.manuscript.expressions
{
    /// <summary>
    /// A command of the manuscript, the game's script: the manuscript keeps one of each kind and
    /// runs a fresh one that create makes.
    /// </summary>
    public interface IManuscriptExpression
    {
        IManuscriptExpression create();

        void execute();
    }
}
