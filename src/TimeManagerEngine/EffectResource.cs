/*
 * EffectDefault variant whose icon and text EffectResourcesGroup fills per resource.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectResource : EffectDefault
    {
        public GameIconView icon;
        public tk2dTextMesh value;
    }
}
