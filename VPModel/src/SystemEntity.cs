/*
 * Entity base whose identity is a long Id; HasSameId is false for any entity of another base kind.
 */
using System.Runtime.Serialization;

namespace VPModel
{
  [DataContract]
  abstract public class SystemEntity : Entity
  {
    protected long id = 0;

    [DataMember]
    public long Id
    {
      get { return id; }
      set { id = value; }
    }

    public override bool HasSameId(Entity entity)
    {
      return entity is SystemEntity ? Id == ((SystemEntity)entity).Id : false;
    }
  }
}
