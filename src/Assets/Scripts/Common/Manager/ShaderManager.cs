/*
 * Hands out three scene shaders from Resources under shader/, loading each into its field on first
 * access and returning the cached one afterwards.
 */
using UnityEngine;

/// <summary>
/// 场景用到的shader 第一次使用时从Resources加载
/// </summary>
public class ShaderManager : Singleton<ShaderManager>
{
    private const string SHADER = "shader/";

    private Shader texture;
    private Shader transparent;
    private Shader alpha;

    /// <summary>
    /// 战场地表
    /// </summary>
    public Shader textureShader
    {
        get { return Load(ref texture, "texture"); }
    }

    /// <summary>
    /// 城墙(半透明)
    /// </summary>
    public Shader transparentShader
    {
        get { return Load(ref transparent, "transparent"); }
    }

    /// <summary>
    /// 树林中的生物(_Alpha控制透明度)
    /// </summary>
    public Shader alphaShade
    {
        get { return Load(ref alpha, "alpha"); }
    }

    private static Shader Load(ref Shader shader, string name)
    {
        // A failed load leaves the field null, so the next access tries Resources.Load again.
        if (shader == null)
        {
            shader = Resources.Load<Shader>(SHADER + name);
        }
        return shader;
    }
}
