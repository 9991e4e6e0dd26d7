/*
 * Plain data holders: a list of strings, and a size paired with a hash.
 */
using System.Collections.Generic;

public class FileListVo {
    public List<string> list = new List<string>();
}

public class FileHashVo {
    public int size;
    public string hash;
}
