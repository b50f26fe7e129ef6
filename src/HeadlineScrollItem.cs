/*
 * Draws one headline line as a scroll-view item, offset 10 by 30 size-factor units from the item
 * origin, and reports a height that fits that text.
 */
using UnityEngine;

public class HeadlineScrollItem : ScrollViewItem {

    private string headLine;
    private GUIStyle bigHeadlineStyle;

    public HeadlineScrollItem(string headLine, GUIStyle bigHeadlineStyle){
        this.headLine = headLine;
        this.bigHeadlineStyle = bigHeadlineStyle;
    }

    public override void renderMe (bool isScrolling){
        GUIUtilities.Text(new Rect(10*GUIUtilities.SizeFactor,30*GUIUtilities.SizeFactor,Screen.width,GUIUtilities.getSize(bigHeadlineStyle,new GUIContent(headLine)).y), headLine, bigHeadlineStyle);
    }
    
    public override int getHeight (){
        // The 50 units are the 30-unit top offset plus 20 units of margin below the text, all
        // scaled by SizeFactor.
        return (int)((GUIUtilities.getSize(bigHeadlineStyle,new GUIContent(headLine)).y)+(50*GUIUtilities.SizeFactor));
    }

}
