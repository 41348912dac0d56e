/*
 * Edge Animations mobile video modes: ExampleVideos 0, FreeVideos 1 and AllVideos 2.
 */
namespace Dorvolor.DataTypes.Enumerations {
    public enum EdgeAnimationsMobileMode {
        ExampleVideos,
        FreeVideos,
        AllVideos
    }
}
