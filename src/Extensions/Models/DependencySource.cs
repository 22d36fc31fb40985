/*
 * Empty base type used for DependecyInfo.Source; it carries no data.
 */
namespace Launcher.Extensions.Models {
    public class DependencySource {
    }
}
