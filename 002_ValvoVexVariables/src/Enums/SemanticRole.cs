using System;

namespace ValvoVex.Variables.Enums
{
    /// <summary>
    /// Bit values combine, so Group | TreeNode is 5; value 256 is not defined.
    /// </summary>
    [Flags]
    public enum SemanticRole
    {
        /// <summary>
        /// non defined / invalid
        /// </summary>
        None = 0,
        /// <summary>
        /// A container of users/machines
        /// </summary>
        Group = 1,
        /// <summary>
        /// can log onto the system
        /// </summary>
        User = 2,
        /// <summary>
        /// element in the tree view
        /// </summary>
        TreeNode = 4,
        /// <summary>
        /// element that can have content. For package it is the package proper, for group its members
        /// </summary>
        ContentNode = 8,
        /// <summary>
        /// Can be installed
        /// </summary>
        Package = 16,
        /// <summary>
        /// Client machine, mobile device, mobile phone
        /// </summary>
        Computer = 32,
        /// <summary>
        /// Needs to have a valid license to be installed
        /// </summary>
        LicPackageRequired = 64,
        /// <summary>
        /// The root node, equal to System folder
        /// </summary>
        RootNode = 128,
        /// <summary>
        /// containers, such as all network nodes
        /// </summary>
        Special = 512,
    }
}
