/*
 * Request message that declares no fields of its own.
 */
using UnityEngine;

public class IsCanVoteSendVo : BaseSendVo
{
}
