/*
 * EQ 控制的命名空间：PropertyValue.cs 引用它，目前没有类型经由它解析。
 */
namespace ObmeFen.PropertiesData.EqControl
{
}
