/*
 * Searches and prunes WPF element trees. GetElements and RemvoeCanvasElement look only at the
 * direct Children of a panel, while GetChildObjects, FindVisualChild and GetChildObject walk the
 * visual tree recursively through VisualTreeHelper. Each method catches and logs its own
 * exceptions, and the lookups then return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VeldaRen
{
    public class UiActionUtil
    {
        /// <summary>
        /// 获取指定类型的元素控件集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static T[] GetElements<T>(Panel parent)
        {
            try
            {
                // Only direct children are filtered by type; nested elements are not reached, and
                // a null parent gives null.
                return parent.Children.OfType<T>().Select(t => t).ToArray();
            }
            catch (Exception ex)
            {
                LogUtil.Error("UiActionUtil", "GetElements fail:" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 递归获取对象自控件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dependency"></param>
        /// <returns></returns>
        public static List<T> GetChildObjects<T>(DependencyObject dependency) where T : FrameworkElement
        {
            try
            {
                var childs = new List<T>();
                // Depth-first and pre-order: each match is added before its own descendants, and
                // the walk continues inside matched elements, so nested matches are collected too.
                // Only elements already in the visual tree are found, which for templated controls
                // means after their template has been applied.
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(dependency); i++)
                {
                    var child = VisualTreeHelper.GetChild(dependency, i);
                    if (child is T)
                    {
                        childs.Add((T)child);
                    }
                    // If the recursive call hit an error it returns null, and AddRange(null) then
                    // throws, so the whole call returns null.
                    childs.AddRange(GetChildObjects<T>(child));
                }
                return childs;
            }
            catch (Exception ex)
            {
                LogUtil.Error("UiActionUtil", "GetChildObjects fail:" + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// 递归查找页面空间
        /// </summary>
        /// <typeparam name="childItem"></typeparam>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static childItem FindVisualChild<childItem>(DependencyObject obj) where childItem : DependencyObject
        {
            try
            {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    var pChild = VisualTreeHelper.GetChild(obj, i);

                    // Returns the first match in depth-first order, and descent stops at that
                    // match.
                    if (pChild != null && pChild is childItem)
                        return (childItem)pChild;
                    else
                    {
                        var childOfChild = FindVisualChild<childItem>(pChild);
                        if (childOfChild != null)
                            return childOfChild;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("UiActionUtil", "FindVisualChild fail:" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// 获取子元素对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj">父级元素</param>
        /// <param name="name">要查找的子元素的name</param>
        /// <returns></returns>
        public static T GetChildObject<T>(DependencyObject obj, string name) where T : FrameworkElement
        {
            try
            {
                DependencyObject child = null;
                T grandChild = null;

                for (int i = 0; i <= VisualTreeHelper.GetChildrenCount(obj) - 1; i++)
                {
                    child = VisualTreeHelper.GetChild(obj, i);

                    // An empty or null name accepts the first element of type T. The | operator
                    // evaluates both sides, and a T with another name is searched into rather than
                    // returned.
                    if (child is T && (((T)child).Name == name | string.IsNullOrEmpty(name)))
                    {
                        return (T)child;
                    }
                    else
                    {
                        grandChild = GetChildObject<T>(child, name);
                        if (grandChild != null)
                            return grandChild;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("UiActionUtil", "GetChildObject fail:" + ex.Message);
            }

            return null;
        }

        /// <summary>
        /// 移除指定类型的元素控件集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent"></param>
        /// <returns></returns>
        public static void RemvoeCanvasElement<T>(Canvas parent)
        {
            try
            {
                // ToArray takes a copy first, because removing from Children while enumerating it
                // would throw.
                foreach (T t in parent.Children.OfType<T>().Select(t => t).ToArray())
                {
                    // Only direct children of the canvas are removed; nested elements of type T
                    // stay.
                    UIElement item = t as UIElement;
                    parent.Children.Remove(item);
                }
            }
            catch (Exception ex)
            {
                LogUtil.Error("UiActionUtil", "RemvoeCanvasElement fail:" + ex.Message);
            }
        }
    }
}
