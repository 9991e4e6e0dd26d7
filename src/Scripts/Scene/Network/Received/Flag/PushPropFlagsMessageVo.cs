/*
 * A server push carrying a batch of military flags; the list starts empty, not null.
 */
using System.Collections.Generic;

public class PushPropFlagsMessageVo : BaseMessageVo
{
    [MessageMember(1)]
    public List<MilitiaryFlagMessageVo> miliflags = new List<MilitiaryFlagMessageVo>();
}
