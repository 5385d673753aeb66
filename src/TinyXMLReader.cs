/*
 * Forward-only scanner over one string: each Read finds the next bracketed tag and sets tagName,
 * isOpeningTag and content from it, with idx carried between calls. Read(endingTag) wraps Read and
 * also returns false at the given closing tag, which lets ReadFile walk one element's children.
 */
using System;

[System.Serializable]
public class TinyXMLReader {
    private String xmlString;
    private int idx;
    public String tagName;
    public bool isOpeningTag;
    public String content;
    public TinyXMLReader(String aXmlString) {
        tagName = String.Empty;
        content = String.Empty;
        xmlString = aXmlString;
    }
    public virtual bool Read() {
        idx = xmlString.IndexOf("<",idx);
        if (idx == -1) {
            return false;
        }
        ++idx;
        int end = xmlString.IndexOf(">",idx);
        if (end == -1) {
            return false;
        }
        // The whole text between the brackets becomes the name, so "<Row a='1'>" yields "Row
        // a='1'".
        tagName = xmlString.Substring(idx,(end - idx));
        idx = end;
        if (tagName.StartsWith("/")) {
            isOpeningTag = false;
            tagName = tagName.Remove(0,1);
        } else {
            isOpeningTag = true;
        }
        // Content is the trimmed text up to the next '<', or to the end when none follows.
        // Closing tags keep the previous content.
        if (isOpeningTag) {
            int start = xmlString.IndexOf("<",idx);
            if (start == -1) {
                start = xmlString.Length;
            }
            // For "<Row> X,O </Row>" content becomes "X,O".
            content = xmlString.Substring((idx + 1),((start - idx) - 1));
            content = content.Trim();
        }
        return true;
    }
    public virtual bool Read(String endingTag) {
        var flag = Read();
        if (tagName == endingTag && !isOpeningTag) {
            flag = false;
        }
        return flag;
    }
}
