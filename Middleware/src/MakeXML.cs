/*
 * Builds XML in two stages driven by a template. CreateXmlTemp turns the rows of model.DtXml into
 * a tree of template elements, tags each one with isnode, expand and table attributes, and saves
 * it under the working directory's UserData folder. AssembleXMLOjbect loads a template from
 * model.Path and walks the children of its root, writing literal text or values from
 * model.DtblList and model.DtblItem into a new document. It hands each isnode="true" child to
 * FillXmlNode. Both methods report through the Model they receive: a failure sets HasError and
 * ErrorMsg instead of throwing, and the assembled XML string goes into DateXml.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Data;


namespace Middleware
{
    public class MakeXML
    {
        #region 拼装XML模板文档
        /// <summary>
        /// 拼装XML模板文档
        /// </summary>
        /// <param name="model">包含列表记录集、明细记录集、模板路径、主键和索引范围</param>
        /// <returns></returns>
        public Model AssembleXMLOjbect(Model model)
        {
            // Every failure, including exceptions thrown inside FillXmlNode, ends in the catch
            // below, so callers check model.HasError instead of catching. The same Model instance
            // is returned in every case.
            try
            {
                DataTable dtblList = model.DtblList;
                DataTable dtblItem = model.DtblItem;
                string path = model.Path;
                string primaryKey = model.PrimaryKey;
                int startIndex = model.StartIndex;
                // The expanding loops run i from startIndex to endIndex inclusive, so startIndex 0
                // and endIndex 2 emit three records. A startIndex above endIndex emits no expanded
                // elements, but non-expanded elements still read row startIndex.
                int endIndex = model.endIndex;

                if (!System.IO.File.Exists(path))
                {
                    model.HasError = true;
                    model.ErrorMsg = "模板文件不存在";
                    return model;
                }

                // DtblItem is not checked here; a null detail table fails only when a template
                // node asks for detail rows, and that exception reaches the catch.
                if (dtblList == null)
                {
                    model.HasError = true;
                    model.ErrorMsg = "列表不能为空";
                    return model;
                }
                if (startIndex < 0 || endIndex > dtblList.Rows.Count)
                {
                    model.HasError = true;
                    model.ErrorMsg = "传入的索引值范围错误";
                    return model;
                }

                XmlDocument tempXmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external resources such as DTDs that the
                // template refers to.
                tempXmlDoc.XmlResolver = null;
                tempXmlDoc.Load(path);
                // The output document gets no declaration, so DateXml starts directly with the
                // root tag.
                XmlDocument sendXmlDoc = new XmlDocument();
                XmlElement curSendXmlNode = null;
                // Index 1 skips the XML declaration, which matches a file saved by CreateXmlTemp:
                // a declaration followed by one root element. In a template without a declaration,
                // index 1 holds a different node.
                XmlNode rootNode = tempXmlDoc.ChildNodes[1];

                curSendXmlNode = sendXmlDoc.CreateElement(rootNode.Name);//模版中的<root>标签
                sendXmlDoc.AppendChild(curSendXmlNode);
                // preXmlNode is the root element just appended, and every top-level output element
                // hangs from it.
                XmlNode preXmlNode = sendXmlDoc.SelectSingleNode(rootNode.Name);
                XmlNode tempCurXmlNode = rootNode;
                XmlNode tempPreXmlNode = null;
                string tb_Name = "";
                string tb_InnerText = "";
                // Every child must be an element that carries both isnode and expand. Otherwise
                // the attribute lookup yields null, the access throws, and the catch records the
                // message.
                foreach (XmlNode xmlNode in rootNode.ChildNodes)//<root>节点下的子节点
                {
                    tempPreXmlNode = xmlNode;
                    tb_Name = tempPreXmlNode.Name;
                    tb_InnerText = tempPreXmlNode.InnerText;
                    XmlAttributeCollection iSXmlNodeAttr = tempPreXmlNode.Attributes;//循环root节点下的子节点
                    // Values are compared in lower case, so "False" and "false" match alike. A
                    // child whose isnode is neither true nor false produces no output.
                    if (iSXmlNodeAttr["isnode"].InnerText.ToLower() == "false")//isnode="false"
                    {
                        if (iSXmlNodeAttr["expand"].InnerText.ToLower() == "true")// <head expand="true">
                        {
                            for (int i = startIndex; i <= endIndex; i++)
                            {
                                curSendXmlNode = sendXmlDoc.CreateElement(tb_Name);//循环根据list创建head节点
                                // Template text that names a DtblList column is replaced by that
                                // column's value for row i; any other text is copied as it is. For
                                // example, <head isnode="false" expand="true">CustName</head> with
                                // rows 0 to 2 gives three head elements, each holding that row's
                                // CustName.
                                curSendXmlNode.InnerText = dtblList.Columns.Contains(tb_InnerText) ? dtblList.Rows[i][tb_InnerText].ToString() : tb_InnerText;//head节点内容
                                preXmlNode.AppendChild(curSendXmlNode);
                            }
                        }
                        else
                        {
                            curSendXmlNode = sendXmlDoc.CreateElement(tb_Name);//本节点创建
                            // Non-expanded fields always read the first record of the range, row
                            // startIndex.
                            curSendXmlNode.InnerText = dtblList.Columns.Contains(tb_InnerText) ? dtblList.Rows[startIndex][tb_InnerText].ToString() : tb_InnerText;//本节点内容
                            preXmlNode.AppendChild(curSendXmlNode);
                        }
                    }
                    if (iSXmlNodeAttr["isnode"].InnerText.ToLower() == "true")//isnode="true"
                    {
                        // The template child itself is passed so that FillXmlNode can read its
                        // expand and table attributes and walk its children.
                        FillXmlNode(sendXmlDoc, preXmlNode, tempPreXmlNode, dtblList, dtblItem, primaryKey, startIndex, endIndex);
                        //方法调用，生成子节点
                    }
                }
                model.HasError = false;
                model.DateXml = sendXmlDoc.InnerXml.ToString();
                return model;
            }
            catch (Exception ex)
            {
                // The exception message overwrites ErrorMsg, and DateXml keeps whatever value it
                // held before.
                model.HasError = true;
                model.ErrorMsg = ex.Message;
                return model;
            }
        }
        #endregion
        #region 填充XmlNode
        /// <summary>
        /// 递归填充XmlNode节点，生成树状结构
        /// </summary>
        /// <param name="sendXmlDoc">构造的XML文档</param>
        /// <param name="sendPreXmlNode">发送XML节点的父节点</param>
        /// <param name="tempCurXmlNode">模板文档对应的当前节点</param>
        /// <param name="dtblList">列表记录集</param>
        /// <param name="dtblItem">明细记录集</param>
        /// <param name="primaryKey">主键</param>
        /// <param name="startIndex">起始记录索引</param>
        /// <param name="endIndex">结束记录索引</param>
        private void FillXmlNode(XmlDocument sendXmlDoc, XmlNode sendPreXmlNode, XmlNode tempCurXmlNode, DataTable dtblList, DataTable dtblItem, string primaryKey, int startIndex, int endIndex)
        {
            // Handles the template node and at most two levels beneath it: the node's own element,
            // its field or group children, and the field elements under each group. Deeper
            // template nodes are not visited. Nothing is caught here, so exceptions propagate to
            // AssembleXMLOjbect's catch.
            XmlElement newXmlNode = null;
            XmlElement preNewXmlNode = null;
            string tb_Name = null;
            string tb_InnerText = null;

            // expand="true" repeats the whole node once per list record, "false" emits it once,
            // and any other value emits nothing for this node.
            if (tempCurXmlNode.Attributes["expand"].InnerText.ToLower() == "true")//if(tempCurXmlNode的属性expand为true)
            {
                for (int i = startIndex; i <= endIndex; i++)
                {
                    tb_Name = tempCurXmlNode.Name;//1个固定节点的名称
                    tb_InnerText = tempCurXmlNode.InnerText;
                    preNewXmlNode = sendXmlDoc.CreateElement(tb_Name);//新建XML<ITEM>元素
                    sendPreXmlNode.AppendChild(preNewXmlNode);//为XML的<item>元素节点添加父节点(由此判断是由表头还是明细列生成的,即此父节点是哪个)
                    string tb = tempCurXmlNode.Attributes["table"].InnerText;//当前节点对应的表类型
                    // A child with isnode="false" becomes a field filled from list row i. A child
                    // with isnode="true" becomes one group element for each detail row linked to
                    // row i.
                    foreach (XmlNode cNode in tempCurXmlNode.ChildNodes)//循环节点下的<row>节点  遍历子节点的子节点
                    {
                        tb_Name = cNode.Name;//节点名称
                        tb_InnerText = cNode.InnerText;//节点InnerText值
                        if (cNode.Attributes["isnode"].InnerText.ToLower() == "false")//isnode==false
                        {
                            newXmlNode = sendXmlDoc.CreateElement(tb_Name);//列表和明细共用
                            newXmlNode.InnerText = dtblList.Columns.Contains(tb_InnerText) ? dtblList.Rows[i][tb_InnerText].ToString() : tb_InnerText;
                            preNewXmlNode.AppendChild(newXmlNode);
                        }
                        else if (cNode.Attributes["isnode"].InnerText.ToLower() == "true")
                        {
                            XmlElement newInnerXmlNode = null;
                            // Detail rows match when their primaryKey column equals list row i's
                            // key. Single quotes are doubled because the value sits inside a
                            // quoted DataTable filter literal: with primaryKey Id and key A'1, the
                            // filter is Id='A''1'. A null dtblItem throws here.
                            DataRow[] dataRows = dtblItem.Select(primaryKey + "='" + dtblList.Rows[i][primaryKey].ToString().Replace("'", "''") + "'");
                            foreach (DataRow dr in dataRows)
                            {
                                newInnerXmlNode = sendXmlDoc.CreateElement(cNode.Name);
                                //循环添加本身节点
                                preNewXmlNode.AppendChild(newInnerXmlNode);
                                foreach (XmlNode innerNode in cNode.ChildNodes)
                                {
                                    tb_Name = innerNode.Name;//从InnerNode循环ChildNodes
                                    tb_InnerText = innerNode.InnerText;
                                    newXmlNode = sendXmlDoc.CreateElement(tb_Name);//循环，添加列节点
                                    // Each grandchild's text is looked up as a column of the
                                    // detail row's table; a name that is not found is copied as
                                    // literal text.
                                    newXmlNode.InnerText = dr.Table.Columns.Contains(tb_InnerText) ? dr[tb_InnerText].ToString() : tb_InnerText;
                                    newInnerXmlNode.AppendChild(newXmlNode);
                                }
                            }
                        }//if - 添加列表和明细的行节点
                    }//foreach - 循环节点下的行节点 
                }//for - 循环明细记录集	
            }//if -tempCurXmlNode的属性expand为true
            else if (tempCurXmlNode.Attributes["expand"].InnerText.ToLower() == "false")//if(tempCurXmlNode的属性expand为false)
            {
                // A single wrapper element is emitted, and its field children read from row
                // startIndex.
                tb_Name = tempCurXmlNode.Name;
                tb_InnerText = tempCurXmlNode.InnerText;
                preNewXmlNode = sendXmlDoc.CreateElement(tb_Name);
                sendPreXmlNode.AppendChild(preNewXmlNode);
                foreach (XmlNode cNode in tempCurXmlNode.ChildNodes)//10-20 循环10节点下的行节点
                {
                    tb_Name = cNode.Name;
                    tb_InnerText = cNode.InnerText;
                    if (cNode.Attributes["isnode"].InnerText.ToLower() == "false")//isnode==false
                    {
                        newXmlNode = sendXmlDoc.CreateElement(tb_Name);
                        newXmlNode.InnerText = dtblList.Columns.Contains(tb_InnerText) ? dtblList.Rows[startIndex][tb_InnerText].ToString() : tb_InnerText;
                        preNewXmlNode.AppendChild(newXmlNode);
                    }
                    if (cNode.Attributes["isnode"].InnerText.ToLower() == "true" && cNode.Attributes["expand"].InnerText.ToLower() == "true")//isnode==true expand==true <item expand="true">循环colum
                    {
                        XmlElement newsendxmlnode = null;

                        // The table attribute of cNode's first child decides the source for the
                        // whole group. "1" repeats the group for each list record in the range,
                        // "2" repeats it for each detail row linked to row startIndex, and any
                        // other value emits nothing. A cNode with no children makes ChildNodes[0]
                        // null and throws.
                        if (cNode.ChildNodes[0].Attributes["table"].InnerText == "1")
                        {
                            for (int i = startIndex; i <= endIndex; i++)
                            {
                                newsendxmlnode = sendXmlDoc.CreateElement(cNode.Name);
                                preNewXmlNode.AppendChild(newsendxmlnode);
                                foreach (XmlNode innerNode in cNode.ChildNodes)
                                {
                                    tb_Name = innerNode.Name;
                                    tb_InnerText = innerNode.InnerText;
                                    newXmlNode = sendXmlDoc.CreateElement(tb_Name);
                                    newXmlNode.InnerText = dtblList.Columns.Contains(tb_InnerText) ? dtblList.Rows[i][tb_InnerText].ToString() : tb_InnerText;
                                    newsendxmlnode.AppendChild(newXmlNode);
                                }
                            }
                        }
                        else if (cNode.ChildNodes[0].Attributes["table"].InnerText == "2")
                        {
                            // This branch selects detail rows by the key of the first record in
                            // the range only, whereas the expanded branch above matches each
                            // record's own key.
                            string[] conditions = { " " + primaryKey + "='" + dtblList.Rows[startIndex][primaryKey].ToString().Replace("'", "''") + "'" };

                            DataRow[] dataRows = dtblItem.Select(conditions[0]);
                            foreach (DataRow dr in dataRows)
                            {
                                newsendxmlnode = sendXmlDoc.CreateElement(cNode.Name);
                                preNewXmlNode.AppendChild(newsendxmlnode);
                                foreach (XmlNode innerNode in cNode.ChildNodes)
                                {
                                    tb_Name = innerNode.Name;
                                    tb_InnerText = innerNode.InnerText;
                                    newXmlNode = sendXmlDoc.CreateElement(tb_Name);
                                    newXmlNode.InnerText = dtblItem.Columns.Contains(tb_InnerText) ? dr[tb_InnerText].ToString() : tb_InnerText;
                                    newsendxmlnode.AppendChild(newXmlNode);
                                }
                            }
                        }
                    }//if - isnode==true expand==true <item expand="true">循环colum
                    // With expand="false", only table "2" is handled. It produces one wrapper
                    // element named after cNode, with one entry beneath it for each linked detail
                    // row.
                    if (cNode.Attributes["isnode"].InnerText.ToLower() == "true" && cNode.Attributes["expand"].InnerText.ToLower() == "false")//isnode==true  expand==false <item expand="false">  
                    {
                        XmlElement axmlnode = null;
                        XmlElement axmlnode1 = null;
                        XmlElement axmlnode2 = null;

                        if (cNode.ChildNodes[0].Attributes["table"].InnerText == "2")
                        {
                            axmlnode = sendXmlDoc.CreateElement(cNode.Name);
                            preNewXmlNode.AppendChild(axmlnode);
                            string[] conditions = { " " + primaryKey + "='" + dtblList.Rows[startIndex][primaryKey].ToString().Replace("'", "''") + "'" };

                            // Only the first child of cNode serves as the template for each row;
                            // further children are not emitted in this branch.
                            XmlNode cCnode = cNode.ChildNodes[0];
                            DataRow[] dataRows = dtblItem.Select(conditions[0]);
                            foreach (DataRow dr in dataRows)
                            {
                                axmlnode1 = sendXmlDoc.CreateElement(cCnode.Name);
                                axmlnode.AppendChild(axmlnode1);
                                foreach (XmlNode innerNode in cCnode.ChildNodes)
                                {
                                    tb_Name = innerNode.Name;
                                    tb_InnerText = innerNode.InnerText;
                                    axmlnode2 = sendXmlDoc.CreateElement(tb_Name);
                                    axmlnode2.InnerText = dtblItem.Columns.Contains(tb_InnerText) ? dr[tb_InnerText].ToString() : tb_InnerText;
                                    axmlnode1.AppendChild(axmlnode2);
                                }
                            }
                        }
                    }//if - isnode==true  expand==false <item expand="false">
                }//foreach - 10-20 循环10节点下的行节点
            }//else - if(tempCurXmlNode的属性expand为false)
        }
        #endregion


        #region 生成XmlTemp
        /// <summary>
        /// Converts the rows of model.DtXml into a template tree and saves it as a file. Each used
        /// row contributes one element, and its AI0028 value gives the element's depth, with 1 as
        /// the root. HasError is reset first, so a null or empty DtXml returns without writing
        /// anything and without an error.
        /// </summary>
        public void CreateXmlTemp(Model model)
        {
            try
            {
                model.HasError = false;
                if (model.DtXml == null || model.DtXml.Rows.Count == 0)//判断此文档是否为空
                {
                    return;
                }
                XmlDataDocument api = new XmlDataDocument();
                // An empty standalone argument leaves the standalone attribute out of the
                // declaration.
                XmlDeclaration dec = api.CreateXmlDeclaration("1.0", "utf-8", "");
                api.AppendChild(dec);
                // Maps each depth to the element most recently created at that depth. A new row at
                // the same depth replaces the entry, so later deeper rows attach to the new
                // element while the earlier one stays in the tree.
                Dictionary<int, XmlElement> xmlElement = new Dictionary<int, XmlElement>();
                for (int i = 0; i < model.DtXml.Rows.Count; i++)
                {
                    // Only rows whose AB0029 renders exactly as "True" are used. A boolean column
                    // renders as "True" or "False", and DBNull renders as empty, so such a row is
                    // skipped.
                    if (model.DtXml.Rows[i]["AB0029"].ToString() == "True")//tempAVAILABLE= true 
                    {
                        // Convert.ToInt32 throws on DBNull or non-numeric values, which ends the
                        // build through the catch.
                        int No = Convert.ToInt32(model.DtXml.Rows[i]["AI0028"]);
                        if (!xmlElement.ContainsKey(No))
                        {
                            XmlElement xl = null;
                            xmlElement.Add(No, xl);
                        }

                        xmlElement[No] = api.CreateElement(model.DtXml.Rows[i]["AC0079"].ToString());//创建XML元素以备追加属性,根节点



                        // Text is set only when AB0028 reads "False". Any other value, including
                        // an empty DBNull, yields isnode="true" and no text.
                        if (model.DtXml.Rows[i]["AB0028"].ToString() == "False")//tempisTags == false  
                        {
                            // The DataRow indexer returns DBNull, whose string is empty, so both
                            // empty strings and DBNull give empty text.
                            if (model.DtXml.Rows[i]["AC0080"] == null || model.DtXml.Rows[i]["AC0080"].ToString().Length == 0)
                            {
                                xmlElement[No].InnerText = string.Empty;//根节点的文本
                            }
                            else
                            {
                                xmlElement[No].InnerText = model.DtXml.Rows[i]["AC0080"].ToString();//根节点的文本
                            }
                        }


                        xmlElement[No].SetAttribute("isnode", model.DtXml.Rows[i]["AB0028"].ToString() == "False" ? "false" : "true");//设置元素属性
                        xmlElement[No].SetAttribute("expand", model.DtXml.Rows[i]["AB0027"].ToString() == "False" ? "false" : "true");
                        // The table attribute copies AI0027 as text; FillXmlNode acts on the
                        // values "1" and "2".
                        xmlElement[No].SetAttribute("table", model.DtXml.Rows[i]["AI0027"].ToString());


                        // Rows must be ordered so that each element comes after its parent,
                        // because a depth-N row attaches to the latest depth N-1 element. Depths
                        // 1,2,3,2,3 give a root with two children, each holding one grandchild. A
                        // missing parent depth throws KeyNotFoundException, and a second depth-1
                        // row fails because a document holds only one root element; the catch
                        // reports both.
                        if (No == 1)
                        {
                            api.AppendChild(xmlElement[1]); //追加到xmlDataDocument根节点
                        }
                        else
                        {
                            xmlElement[No - 1].AppendChild(xmlElement[No]);
                        }
                    }
                }

                // The file goes to <working directory>\UserData\<objjc>\<AC0081>.xml. Both names
                // come from row 0, even when that row was skipped as unused.
                string path = System.IO.Directory.GetCurrentDirectory();//获得当前工作目录
                if (System.IO.Directory.Exists(path + "\\UserData\\" + model.DtXml.Rows[0]["objjc"].ToString()))
                {
                    api.Save(path + "\\UserData\\" + model.DtXml.Rows[0]["objjc"].ToString() + "\\" + model.DtXml.Rows[0]["AC0081"].ToString() + ".xml");//保存XML文档
                }
                else
                {
                    // CreateDirectory also creates any missing parent folders, such as UserData
                    // itself.
                    System.IO.Directory.CreateDirectory(path + "\\UserData\\" + model.DtXml.Rows[0]["objjc"].ToString());
                    api.Save(path + "\\UserData\\" + model.DtXml.Rows[0]["objjc"].ToString() + "\\" + model.DtXml.Rows[0]["AC0081"].ToString() + ".xml");//保存XML文档
                }
            }
            catch (Exception ex)
            {
                // Part of the work may be lost without a saved file, and HasError with the message
                // is then the only signal.
                model.HasError = true;
                model.ErrorMsg = ex.Message;
            }
        }
        #endregion

    }
}
