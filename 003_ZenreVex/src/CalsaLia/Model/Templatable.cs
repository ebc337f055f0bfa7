/*
 * Holds a value of type T that either is stored directly or is taken from a shared template looked
 * up by id, and is serialized with protobuf fields 1 and 2. Reading Value resolves the template
 * when TemplateId is nonzero and found, otherwise it returns CustomValue. The repository is
 * fetched once per T in the static constructor and shared by every instance of that T.
 */
using System;
using Common;
using ZenreVex.Common;
using ProtoBuf;

namespace ZenreVex.Model
{
    [ProtoContract]
    public partial class Templatable<T> : IHasIsDefault
    {
        /// <summary>
        /// One repository per closed generic type, since static fields of a generic class are
        /// separate for each T.
        /// </summary>
        private static Repository<Template<T>> templatesRepository;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Templatable() { }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Templatable(T value){ this.CustomValue = value; }

        [ProtoMember(1)]
        public T CustomValue { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }

        [ProtoMember(2)]
        public int TemplateId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }

        public T Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // A TemplateId of 0 means no template is linked.
                if (TemplateId != 0)
                {
                    var template = templatesRepository.GetById(TemplateId);
                    // A nonzero id with no matching template falls back to CustomValue instead of
                    // failing.
                    if (template != null)
                        return template.Value;
                }
                return CustomValue;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static Templatable()
        {
            templatesRepository = global::Common.Workflow.Get<Repository<Template<T>>>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCustomValue(T value)
        {
            CustomValue = value;
            // Clearing the id is required, otherwise Value would keep returning the linked
            // template's value.
            TemplateId = 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsDefault()
        {
            // Any template link counts as non-default, whatever the template holds.
            if (TemplateId != 0) return false;
            if (object.Equals(CustomValue, default(T))) return true;
            if (CustomValue is IHasIsDefault) return CustomValue.Cast<IHasIsDefault>().IsDefault();
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsValid()
        {
            // Only a linked id that is missing from the repository makes the instance invalid.
            return TemplateId == 0 || templatesRepository.Contains(TemplateId);
        }
    }
}
