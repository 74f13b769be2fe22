/*
 * Describes one parent package: its id, master flag, preamble, load flag and the ChildPackage
 * items under it. All state lives in plain read-write properties, and the child list is returned
 * by reference for callers to fill.
 */
using System.Collections.Generic;

namespace Elsazo.CF.MatrixMobileAdHocConsol
{
  public class ParentPackage
    {
        string m_parentPackageId;
        bool m_isMaster;
        string m_preamble;
        /// <summary>
        /// Defaults to false and is not linked to any Dealer's LoadedParentPackages list.
        /// </summary>
        bool m_isLoaded;

        List<ChildPackage> m_childPackages = new List<ChildPackage>();

        public ParentPackage(string ParentPackageId, bool isMaster, string preamble)
        {
            m_parentPackageId = ParentPackageId;
            m_isMaster = isMaster;
            m_preamble = preamble;
        }
        public string ParentPackageId { get { return m_parentPackageId; } set { m_parentPackageId = value; } }
        public bool IsMaster { get { return m_isMaster; } set { m_isMaster = value; } }
        public string Preamble { get { return m_preamble; } set { m_preamble = value; } }
        public bool IsLoaded { get { return m_isLoaded; } set { m_isLoaded = value; } }
        public List<ChildPackage> ChildPackages { get { return m_childPackages; } set { m_childPackages = value; } }

    }
}
