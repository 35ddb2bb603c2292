namespace UIFrameworkServices
{
  ///
  ///<summary>
  /// Contains methods used by the UI to determine semantic meaning of parameters being shown and what commands are available.
  ///</summary>

  public partial class PanelScheduleParamService
  {
    ///
    ///<summary>
    /// Changes the parameters available the next time the context menu is requested.
    ///</summary>

    public static unsafe void changeParamCategory(long categoryId)
    {
      // Clears any existing grid selection so the next context menu is built for the new category.
      ATableGridSection * pSelectedSection = getSelected(-1);
      if (null != pSelectedSection)
      {
        ATableGridSection_clearSelection((CWnd*)pSelectedSection);
      }
      // The category is stored even when nothing was selected; -1 is its starting value.
      m_categoryId = categoryId;
    }
    #region private members
    private static long m_categoryId = -1;
    #endregion
  }
}
