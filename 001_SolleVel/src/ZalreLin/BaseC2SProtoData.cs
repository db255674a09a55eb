/*
 * Base for request payloads; GetRequestUri appends each subclass's Method to its base address.
 */
using UnityEngine;

namespace ZalreLin
{
    public abstract class BaseC2SProtoData
    {
        public abstract string Method { get; }
    }
}
