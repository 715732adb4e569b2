namespace LevityDefender
{
    /// <summary>
    /// Needs the stages provider and the wrapper, so the context makes it after both.
    /// </summary>
    public class SkinsInitializer : ISkinsInitializer
    {
        private readonly ISkinsStagesProvider skinsStagesProvider;

        private readonly ISkinsInitializingWrapper skinsInitializingWrapper;

        public SkinsInitializer(ISkinsStagesProvider skinsStagesProvider, ISkinsInitializingWrapper skinsInitializingWrapper)
        {
            this.skinsStagesProvider = skinsStagesProvider;
            this.skinsInitializingWrapper = skinsInitializingWrapper;
        }
    }
}
