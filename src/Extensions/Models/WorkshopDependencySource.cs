/*
 * Subtype of DependencySource that adds no members.
 */
namespace Launcher.Extensions.Models {
    public class WorkshopDependencySource: DependencySource {
    }
}
