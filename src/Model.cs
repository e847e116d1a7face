/*
 * Serializable record of a placed object: name, position, rotation and a type name stored as text.
 * Position and rotation are kept in small float classes so they serialize as plain fields. The Set
 * methods copy Unity values in and the Get methods build them back.
 */
using UnityEngine;

[System.Serializable]
public class Model
{
    public string name;
    public V3 position;
    public Rot rotation;
    public string type;

    [System.Serializable]
    public class V3
    {
        public float x;
        public float y;
        public float z;
    }
    [System.Serializable]
    public class Rot
    {
        public float x;
        public float y;
        public float z;
        public float w;
    }

    public ModelTypeEnum GetType()
    {
        // Enum.Parse throws if type is null or names no member of ModelTypeEnum.
        return (ModelTypeEnum)System.Enum.Parse(typeof(ModelTypeEnum), type);
    }

    public void SetType(ModelTypeEnum type)
    {
        this.type = type.ToString();
    }

    public void SetPosition(Vector3 v)
    {
        position = new V3();
        position.x = v.x;
        position.y = v.y;
        position.z = v.z;
    }

    public void SetRotation(Quaternion r)
    {
        rotation = new Rot();
        rotation.x = r.x;
        rotation.y = r.y;
        rotation.z = r.z;
        rotation.w = r.w;
    }

    public Vector3 GetPosition()
    {
        // Needs position to have been set by SetPosition or by deserialization, otherwise it is
        // null here.
        return new Vector3(position.x, position.y, position.z);
    }

    public Quaternion GetRotation()
    {
        return new Quaternion(rotation.x, rotation.y, rotation.z, rotation.w);
    }
}
