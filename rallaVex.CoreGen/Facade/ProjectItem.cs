/*
 * Describes one project entry as a path plus its item kind. Only the three-argument constructor
 * sets SpecificVersion; otherwise it stays false.
 */
namespace rallaVex.CoreGen.Facade
{
    public class ProjectItem
    {
        public ProjectItem(string path, ProjectItemType itemType)
        {
            Path = path;
            ItemType = itemType;
        }

        public ProjectItem(string path, ProjectItemType itemType, bool specificVersion)
        {
            Path = path;
            ItemType = itemType;
            SpecificVersion = specificVersion;
        }

        public string Path { get; set; }

        public ProjectItemType ItemType { get; set; }

        public bool SpecificVersion { get; set; }
    }
}
