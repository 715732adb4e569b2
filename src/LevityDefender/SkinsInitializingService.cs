/*
 * Stores a skins initializer and a skins initializing wrapper, both received through the
 * constructor; no other member of the class reads them.
 */
namespace LevityDefender
{
    /// <summary>
    /// Shares its wrapper with the initializer it is given.
    /// </summary>
    public class SkinsInitializingService : ISkinsInitializingService
    {
        private readonly ISkinsInitializer skinsInitializer;

        private readonly ISkinsInitializingWrapper skinsInitializingWrapper;

        /// <summary>
        /// Both arguments are kept as given, with no null check, so a null argument stays null in
        /// its field.
        /// </summary>
        public SkinsInitializingService(ISkinsInitializer skinsInitializer, ISkinsInitializingWrapper skinsInitializingWrapper)
        {
            this.skinsInitializer = skinsInitializer;
            this.skinsInitializingWrapper = skinsInitializingWrapper;
        }
    }
}
