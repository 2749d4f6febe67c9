/*
 * A directory tree node that keeps child directory nodes and file entries in separate lists, links
 * back to its parent, and is tagged as file or folder.
 */
using BinaryTreeCompare.Class;

namespace BinaryTreeCompare.Tree;

public class DirectoryNode : ItemBase
{
    public List<DirectoryNode> SubDirectories { get; set; }
    public List<Archive> Files { get; set; }

    public DirectoryNode Parent { get; set; }

    public NodeType TypeNode { get; set; }

    /// <summary>
    /// Parent defaults to null, as for a root node.
    /// </summary>
    public DirectoryNode(string name, DateTime dateModified, string fullPath, DirectoryNode parent = null, NodeType type = NodeType.Folder, string CounterFullPath = "")
    {
        Name = name;
        DateModified = dateModified;
        Path = fullPath;
        SubDirectories = new List<DirectoryNode>();
        Files = new List<Archive>();
        Parent = parent;
        TypeNode = type;
        CounterPath = CounterFullPath;
    }

    /// <summary>
    /// Appends without a duplicate check and does not set the child's Parent, which comes from its
    /// own constructor.
    /// </summary>
    public void AddSubDirectory(DirectoryNode subDirectory)
    {
        SubDirectories.Add(subDirectory);
    }

    public void AddFile(Archive file)
    {
        Files.Add(file);
    }

    public enum NodeType
    {
        File,
        Folder,
    }
}
