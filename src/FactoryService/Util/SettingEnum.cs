namespace FactoryService.Util
{
    /// <summary>
    /// Names of the settings kept in the store.
    /// </summary>
    public enum SettingEnum
    {
        MainLanguage,
        IsExit,
        IsSend,
        ProjectFileFolder
    }
}
