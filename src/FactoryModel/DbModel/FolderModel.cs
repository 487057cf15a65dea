namespace FactoryModel.DbModel
{
    /// <summary>
    /// A folder of the folder page, stored by CustomXmlHelper and matched by FolderFullName.
    /// </summary>
    public class FolderModel
    {
        public string FolderName { get; set; }
        public bool CanDelete { get; set; }
        public string FolderFullName { get; set; }
    }
}
