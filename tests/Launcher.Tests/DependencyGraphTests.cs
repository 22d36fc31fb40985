namespace Launcher.Tests
{
    using System.Linq;

    using Launcher.Extensions.Graphs;

    using Xunit;

    public class DependencyGraphTests
    {
        [Fact]
        public void DependenciesComeBeforeTheModsNeedingThem()
        {
            var graph = new DependencyGraph<string>();
            graph.AddNode("cba");
            graph.AddNode("ace").DependsOn("cba");
            graph.AddNode("acre").DependsOn("cba");
            graph.AddNode("ace_compat").DependsOn("ace").DependsOn("acre");

            var layers = graph.SortTopologically();

            Assert.Equal(new[] { "cba" }, layers[0].ToArray());
            Assert.Equal(new[] { "ace", "acre" }, layers[1].OrderBy(t => t).ToArray());
            Assert.Equal(new[] { "ace_compat" }, layers[2].ToArray());
        }

        [Fact]
        public void ACycleCantBeOrdered()
        {
            var graph = new DependencyGraph<string>();
            graph.AddNode("a").DependsOn("b");
            graph.AddNode("b").DependsOn("c");
            graph.AddNode("c").DependsOn("a");
            graph.AddNode("d");

            var exception = Assert.Throws<CyclicDependencyException>(() => graph.SortTopologically());
            Assert.Contains("a", exception.Message);
        }

        [Fact]
        public void ADependencyNeverAddedIsReportedMissing()
        {
            var graph = new DependencyGraph<string>();
            graph.AddNode("ace").DependsOn("cba");

            var exception = Assert.Throws<MissingNodesException>(() => graph.SortTopologically());
            Assert.Contains("cba", exception.Message);
        }

        [Fact]
        public void ModsSharingDependenciesFormOneGroup()
        {
            var graph = new DependencyGraph<string>();
            graph.AddNode("cba");
            graph.AddNode("acre");
            graph.AddNode("ace_compat").DependsOn("cba").DependsOn("acre");

            Assert.Single(graph.BreakByComponentsUsed(graph.Nodes));
        }
    }
}
