/*
 * Keeps a list of picture names; PictureCount reads the list's live size.
 */
using System.Collections.Generic;

public class PhotoListResult
{
    public List<string> pictureNameList = new List<string>();

    public int PictureCount
    {
        get { return pictureNameList.Count; }
    }
}
