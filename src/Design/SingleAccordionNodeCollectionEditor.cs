/*
 * Collection editor for SingleAccordionNodeCollection that replaces the stock dialog with a form
 * holding a two-level TreeView and a PropertyGrid. When the edit value arrives, each top-level
 * node, and each child content node of a category, is passed through Copy(false), and the result
 * is stored in a TreeNode's Tag. Selecting a tree node shows its Tag in the grid, and Text edits
 * made in the grid are mirrored back to the tree label. The buttons add, reorder, delete and
 * expand nodes only in the tree. OK rebuilds the item array from the root Tags, attaches child
 * Tags to their categories, and assigns the array to Items.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
namespace QUASAREL.Design {
    class SingleAccordionNodeCollectionEditor : CollectionEditor {
        protected override string HelpTopic {
            // Fixed help keyword returned for this editor.
            get { return "QUASAREL.Design.SingleAccordionNodeCollectionEditor"; }
        }
        /// <summary>
        /// The base editor is told which collection type it edits.
        /// </summary>
        public SingleAccordionNodeCollectionEditor() : base(typeof(SingleAccordionNodeCollection)) { }

        protected override CollectionForm CreateCollectionForm() {
            // Returning the custom form here is what makes the designer open the tree-based
            // dialog.
            return new SingleAccordionNodeCollectionEditorForm(this);
        }
        /// <summary>
        /// 自定义SingleAccordionNode编辑器
        /// </summary>
        protected class SingleAccordionNodeCollectionEditorForm : CollectionForm {
            /// <summary>
            /// 以窗口模式运行编辑器
            /// </summary>
            private SingleAccordionNodeCollectionEditor editor;
            /// <summary>
            /// 节点编辑区标签
            /// </summary>
            private Label tvControlLabel;
            /// <summary>
            /// 属性控件标签
            /// </summary>
            private Label pgControllabel;
            /// <summary>
            /// 节点编辑区
            /// </summary>
            public TreeView tvControl;
            /// <summary>
            /// 展开节点按钮
            /// </summary>
            private Button btnExpand;
            /// <summary>
            /// 折叠节点按钮
            /// </summary>
            private Button btnCollapse;
            /// <summary>
            /// 上移按钮
            /// </summary>
            private Button btnMoveUp;
            /// <summary>
            /// 下移按钮
            /// </summary>
            private Button btnMoveDown;
            /// <summary>
            /// 删除按钮
            /// </summary>
            private Button btnDelete;
            /// <summary>
            /// 确定按钮
            /// </summary>
            private Button btnOk;
            /// <summary>
            /// 取消按钮
            /// </summary>
            private Button btnCancel;
            /// <summary>
            /// 属性编辑区
            /// </summary>
            private PropertyGrid pgControl;
            /// <summary>
            /// 添加根标签
            /// </summary>
            private Button btnAddRootLabel;
            /// <summary>
            /// 添加根类别
            /// </summary>
            private Button btnAddRootCategory;
            /// <summary>
            /// 添加根内容
            /// </summary>
            private Button btnAddRootContent;
            /// <summary>
            /// 添加子内容
            /// </summary>
            private Button btnAddChildContent;
            /// <summary>
            /// 构造编辑区
            /// </summary>
            /// <param name="editor"></param>
            public SingleAccordionNodeCollectionEditorForm(CollectionEditor editor) : base(editor) {
                // The cast holds when the form comes from CreateCollectionForm above; an editor of
                // any other type would throw InvalidCastException.
                this.editor = (SingleAccordionNodeCollectionEditor)editor;
                //页面，创建节点编辑区
                InitializeComponent();
                //在节点编辑区发生改变之后在属性编辑区提供裁决编辑功能
                tvControl.AfterSelect += tvControl_AfterSelect;
                //获取属性编辑区的值改变之后，改变节点编辑区
                pgControl.PropertyValueChanged += pgControl_PropertyValueChanged;

                btnAddRootLabel.Click += this.BtnAddRootLabel_Click;
                btnAddRootCategory.Click += this.btnAddRootCategory_click;
                btnAddRootContent.Click += this.btnAddRootContent_click;
                btnAddChildContent.Click += this.BtnAddChildContent_Click;
                btnExpand.Click += this.BtnExpand_Click;
                btnCollapse.Click += this.BtnCollapse_Click;
                btnMoveUp.Click += this.btnMoveUp_Click;
                btnMoveDown.Click += this.btnMoveDown_Click;
                btnDelete.Click += this.btnDelete_click;
                // btnOk also carries DialogResult.OK, so the dialog closes once the click is
                // handled. btnCancel has no handler and closes only through its
                // DialogResult.Cancel, which leaves Items unchanged.
                btnOk.Click += BtnOk_Click;

            }
            /// <summary>
            /// 当编辑集合发生改变之后
            /// </summary>
            protected override void OnEditValueChanged() {
                // No tree is built when there is no value to edit.
                if(this.EditValue==null)return;
                //重写非浏览器页面属性编辑区对象
                pgControl.Site = new PropertyGridSite(this.Context, pgControl);
                //清空节点编辑区
                tvControl.Nodes.Clear();
                //加载编辑节点集合到节点编辑区
                foreach(SingleAccordionNode node in this.Items) {
                    // The tree holds the Copy(false) result, not the collection's own object, and
                    // OK later builds Items from these Tags.
                    SingleAccordionNode n = node.Copy(false);
                    TreeNode tn= new TreeNode() {
                        Text = n.Text,
                        Tag = n
                    };
                    tvControl.Nodes.Add(tn);
                    // Only categories get child tree nodes, and each child is cast to
                    // SingleAccordionContentNode while it is loaded.
                    if(node is SingleAccordionCategoryNode) {
                        SingleAccordionCategoryNode cn = (SingleAccordionCategoryNode)node;
                        foreach(SingleAccordionContentNode ccn in cn.Childrens) {
                            SingleAccordionNode _n = ccn.Copy(false);
                            tn.Nodes.Add(new TreeNode() {
                                Text = _n.Text,
                                Tag = _n
                            });
                        }
                    }
                }
                //展开节点编辑区所有节点
                tvControl.ExpandAll();
            }
            /// <summary>
            /// 初始化页面
            /// </summary>
            private void InitializeComponent() {
                this.tvControl = new TreeView();
                this.tvControlLabel = new Label();
                this.pgControllabel = new Label();
                this.btnExpand = new Button();
                this.btnCollapse = new Button();
                this.btnMoveUp = new Button();
                this.btnMoveDown = new Button();
                this.btnDelete = new Button();
                this.btnOk = new Button();
                this.btnCancel = new Button();
                this.pgControl = new PropertyGrid();
                this.btnAddRootLabel = new Button();
                this.btnAddRootCategory = new Button();
                this.btnAddRootContent = new Button();
                this.btnAddChildContent = new Button();
                this.SuspendLayout();
                // 
                // tvControlLabel
                // 
                this.tvControlLabel.AutoSize = true;
                this.tvControlLabel.Location = new System.Drawing.Point(8, 8);
                this.tvControlLabel.Name = "label1";
                this.tvControlLabel.Size = new System.Drawing.Size(170, 18);
                this.tvControlLabel.TabIndex = 1;
                this.tvControlLabel.Text = "选择要编辑的节点：";
                // 
                // label2
                // 
                this.pgControllabel.AutoSize = true;
                this.pgControllabel.Location = new System.Drawing.Point(408, 8);
                this.pgControllabel.Name = "label2";
                this.pgControllabel.Size = new System.Drawing.Size(62, 18);
                this.pgControllabel.TabIndex = 2;
                this.pgControllabel.Text = "属性：";
                // 
                // tvControl
                // 
                this.tvControl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)));
                this.tvControl.HideSelection = false;
                this.tvControl.Location = new Point(11, 29);
                this.tvControl.Name = "tvControl";
                this.tvControl.Size = new Size(304, 395);
                this.tvControl.TabIndex = 0;
                // 
                // btnExpand
                // 
                this.btnExpand.Location = new System.Drawing.Point(321, 30);
                this.btnExpand.Name = "btnExpand";
                this.btnExpand.Size = new System.Drawing.Size(95, 35);
                this.btnExpand.TabIndex = 5;
                this.btnExpand.Text = "展开";
                this.btnExpand.UseVisualStyleBackColor = true;
                this.btnExpand.TextAlign = ContentAlignment.MiddleRight;
                this.btnExpand.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnExpand.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnExpand;
                // 
                // btnCollapse
                // 
                this.btnCollapse.Location = new System.Drawing.Point(321, 75);
                this.btnCollapse.Name = "btnCollapse";
                this.btnCollapse.Size = new System.Drawing.Size(95, 35);
                this.btnCollapse.TabIndex = 6;
                this.btnCollapse.Text = "折叠";
                this.btnCollapse.UseVisualStyleBackColor = true;
                this.btnCollapse.TextAlign = ContentAlignment.MiddleRight;
                this.btnCollapse.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnCollapse.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnCollapse;
                // 
                // btnMoveUp
                // 
                this.btnMoveUp.Location = new System.Drawing.Point(321, 120);
                this.btnMoveUp.Name = "btnMoveUp";
                this.btnMoveUp.Size = new System.Drawing.Size(95, 35);
                this.btnMoveUp.TabIndex = 5;
                this.btnMoveUp.Text = "向上移";
                this.btnMoveUp.UseVisualStyleBackColor = true;
                this.btnMoveUp.TextAlign = ContentAlignment.MiddleRight;
                this.btnMoveUp.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnMoveUp.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_moveUpButton;
                // 
                // btnMoveDown
                // 
                this.btnMoveDown.Location = new System.Drawing.Point(321, 165);
                this.btnMoveDown.Name = "btnMoveDown";
                this.btnMoveDown.Size = new System.Drawing.Size(95, 35);
                this.btnMoveDown.TabIndex = 6;
                this.btnMoveDown.Text = "向下移";
                this.btnMoveDown.UseVisualStyleBackColor = true;
                this.btnMoveDown.TextAlign = ContentAlignment.MiddleRight;
                this.btnMoveDown.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnMoveDown.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_moveDownButton;
                // 
                // btnDelete
                // 
                this.btnDelete.Location = new System.Drawing.Point(321, 210);
                this.btnDelete.Name = "btnDelete";
                this.btnDelete.Size = new System.Drawing.Size(95, 35);
                this.btnDelete.TabIndex = 7;
                this.btnDelete.Text = "删除";
                this.btnDelete.UseVisualStyleBackColor = true;
                this.btnDelete.TextAlign = ContentAlignment.MiddleRight;
                this.btnDelete.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnDelete.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnDelete;
                // 
                // btnOk
                // 
                this.btnOk.Location = new System.Drawing.Point(450, 515);
                this.btnOk.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
                this.btnOk.Name = "btnOk";
                this.btnOk.Size = new System.Drawing.Size(120, 45);
                this.btnOk.TabIndex = 8;
                this.btnOk.Text = "确定";
                this.btnOk.UseVisualStyleBackColor = true;
                this.btnOk.DialogResult = DialogResult.OK;
                // 
                // btnCancel
                // 
                this.btnCancel.Location = new System.Drawing.Point(580, 515);
                this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
                this.btnCancel.Name = "btnCancel";
                this.btnCancel.Size = new System.Drawing.Size(130, 45);
                this.btnCancel.TabIndex = 9;
                this.btnCancel.Text = "取消";
                this.btnCancel.UseVisualStyleBackColor = true;
                this.btnCancel.DialogResult = DialogResult.Cancel;
                // 
                // pgControl
                // 
                this.pgControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.pgControl.Location = new Point(421, 29);
                this.pgControl.Name = "pgControl";
                this.pgControl.Size = new Size(304, 440);
                this.pgControl.TabIndex = 10;
                // 
                // btnAddRootLabel
                // 
                this.btnAddRootLabel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
                this.btnAddRootLabel.Location = new System.Drawing.Point(12, 439);
                this.btnAddRootLabel.Name = "btnAddRootLabel";
                this.btnAddRootLabel.Size = new System.Drawing.Size(140, 35);
                this.btnAddRootLabel.TabIndex = 3;
                this.btnAddRootLabel.Text = "添加根标签";
                this.btnAddRootLabel.UseVisualStyleBackColor = true;
                this.btnAddRootLabel.TextAlign = ContentAlignment.MiddleRight;
                this.btnAddRootLabel.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnAddRootLabel.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnAddRootLabel;
                // 
                // btnAddRootCategory
                // 
                this.btnAddRootCategory.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
                this.btnAddRootCategory.Location = new System.Drawing.Point(12, 485);
                this.btnAddRootCategory.Name = "btnAddRootCategory";
                this.btnAddRootCategory.Size = new System.Drawing.Size(140, 35);
                this.btnAddRootCategory.TabIndex = 3;
                this.btnAddRootCategory.Text = "添加根类别";
                this.btnAddRootCategory.UseVisualStyleBackColor = true;
                this.btnAddRootCategory.TextAlign = ContentAlignment.MiddleRight;
                this.btnAddRootCategory.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnAddRootCategory.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnAddRootCategory;
                // 
                // btnAddRootContent
                // 
                this.btnAddRootContent.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
                this.btnAddRootContent.Location = new System.Drawing.Point(12, 531);
                this.btnAddRootContent.Name = "btnAddRootContent";
                this.btnAddRootContent.Size = new System.Drawing.Size(140, 35);
                this.btnAddRootContent.TabIndex = 4;
                this.btnAddRootContent.Text = "添加根内容";
                this.btnAddRootContent.UseVisualStyleBackColor = true;
                this.btnAddRootContent.TextAlign = ContentAlignment.MiddleRight;
                this.btnAddRootContent.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnAddRootContent.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnAddRootContent;
                // 
                // btnAddChildContent
                // 
                this.btnAddChildContent.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
                this.btnAddChildContent.Enabled = false;
                this.btnAddChildContent.Location = new System.Drawing.Point(178, 439);
                this.btnAddChildContent.Name = "btnAddChildContent";
                this.btnAddChildContent.Size = new System.Drawing.Size(140, 35);
                this.btnAddChildContent.TabIndex = 11;
                this.btnAddChildContent.Text = "添加子内容";
                this.btnAddChildContent.UseVisualStyleBackColor = true;
                this.btnAddChildContent.TextAlign = ContentAlignment.MiddleRight;
                this.btnAddChildContent.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnAddChildContent.Image = SingleAccordionResources.SingleAccordionNodeCollectionEditorForm_btnAddChildContent;
                // 
                // CollectionEditorForm
                // 
                this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
                this.AutoScaleMode = AutoScaleMode.Font;
                this.ClientSize = new System.Drawing.Size(736, 580);
                this.Controls.Add(this.pgControllabel);
                this.Controls.Add(this.tvControlLabel);
                this.Controls.Add(this.tvControl);
                this.Controls.Add(this.pgControl);
                this.Controls.Add(this.btnExpand);
                this.Controls.Add(this.btnCollapse);
                this.Controls.Add(this.btnMoveUp);
                this.Controls.Add(this.btnMoveDown);
                this.Controls.Add(this.btnDelete);
                this.Controls.Add(this.btnAddRootLabel);
                this.Controls.Add(this.btnAddRootCategory);
                this.Controls.Add(this.btnAddRootContent);
                this.Controls.Add(this.btnAddChildContent);
                this.Controls.Add(this.btnCancel);
                this.Controls.Add(this.btnOk);
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.MinimumSize = new System.Drawing.Size(752, 566);
                this.Name = "SingleAccordionNodeCollectionForm";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = FormStartPosition.CenterParent;
                this.Text = "SingleAccordionNode编辑器";
                this.ResumeLayout(false);
                this.PerformLayout();
            }
            /// <summary>
            /// 当选中节点改变之后，改变属性编辑区的值
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void tvControl_AfterSelect(object sender, TreeViewEventArgs e) {
                // The grid edits the Tag object directly, so changes made in the grid land on the
                // node that OK will return.
                pgControl.SelectedObject = tvControl.SelectedNode.Tag;
                // Adding a child is allowed only while a category is selected.
                btnAddChildContent.Enabled = pgControl.SelectedObject is SingleAccordionCategoryNode;
            }
            /// <summary>
            /// 属性值发生改变之后
            /// </summary>
            /// <param name="s"></param>
            /// <param name="e"></param>
            private void pgControl_PropertyValueChanged(object s, PropertyValueChangedEventArgs e) {
                // Only Text changes are mirrored into the tree label; other property edits change
                // only the Tag object.
                if(e.ChangedItem.PropertyDescriptor.Name == "Text" && tvControl.SelectedNode != null) {
                    if(tvControl.SelectedNode.Tag.GetType() == typeof(SingleAccordionCategoryNode)) {
                        tvControl.SelectedNode.Text = ((SingleAccordionCategoryNode)tvControl.SelectedNode.Tag).Text;
                    }
                    else {
                        tvControl.SelectedNode.Text = ((SingleAccordionNode)tvControl.SelectedNode.Tag).Text;
                    }
                }
            }
            /// <summary>
            /// 添加根标签
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void BtnAddRootLabel_Click(object sender, EventArgs e) {
                // The default name numbers from the current root count, counting every root kind.
                // With three roots the new label is 标签4, and the number is not checked against
                // existing names.
                SingleAccordionLabelNode newNode = new SingleAccordionLabelNode() {
                    Text = "标签" + (tvControl.Nodes.Count + 1).ToString()
                };
                TreeNode tn = new TreeNode() {
                    Text = newNode.Text,
                    Tag = newNode
                };
                tvControl.Nodes.Add(tn);
                // Selecting the new node raises AfterSelect, which loads it into the grid and
                // updates the add-child button.
                tvControl.SelectedNode = tn;
            }
            /// <summary>
            /// 添加根类别
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnAddRootCategory_click(object sender, EventArgs e) {
                // Same numbering as labels: after two roots, the first category added is 类别3.
                SingleAccordionCategoryNode newNode = new SingleAccordionCategoryNode() {
                    Text = "类别" + (tvControl.Nodes.Count + 1).ToString()
                };
                TreeNode tn = new TreeNode() {
                    Text = newNode.Text,
                    Tag = newNode
                };
                tvControl.Nodes.Add(tn);
                tvControl.SelectedNode = tn;
            }
            /// <summary>
            /// 添加根内容
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnAddRootContent_click(object sender, EventArgs e) {
                // Root content nodes have no children, and are numbered from the same shared root
                // count.
                SingleAccordionContentNode newNode = new SingleAccordionContentNode() {
                    Text = "内容" + (tvControl.Nodes.Count + 1).ToString()
                };
                TreeNode tn = new TreeNode() {
                    Text = newNode.Text,
                    Tag = newNode
                };
                tvControl.Nodes.Add(tn);
                tvControl.SelectedNode = tn;
            }
            /// <summary>
            /// 添加子内容
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void BtnAddChildContent_Click(object sender, EventArgs e) {
                if(tvControl.SelectedNode != null) {
                    // The exact type is checked here; the new child goes under the selected
                    // category only.
                    if(tvControl.SelectedNode.Tag.GetType() == typeof(SingleAccordionCategoryNode)) {
                        SingleAccordionContentNode newNode = new SingleAccordionContentNode() {
                            Text = "内容" + (tvControl.SelectedNode.Nodes.Count + 1).ToString()
                        };
                        TreeNode tn = new TreeNode() {
                            Text = newNode.Text,
                            Tag = newNode
                        };
                        tvControl.SelectedNode.Nodes.Add(tn);
                        // Expanding the category makes the new child visible; the selection stays
                        // on the category.
                        tvControl.SelectedNode.Expand();
                    }
                }
            }
            /// <summary>
            /// 展开节点
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void BtnExpand_Click(object sender, EventArgs e) {
                // Only root nodes are expanded, which reveals every node because the tree is never
                // deeper than two levels.
                for(int i = 0; i < tvControl.Nodes.Count; i++) {
                    tvControl.Nodes[i].Expand();
                }
            }
            /// <summary>
            /// 折叠节点
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void BtnCollapse_Click(object sender, EventArgs e) {
                // Only root nodes are collapsed, which hides every child.
                for(int i = 0; i < tvControl.Nodes.Count; i++) {
                    tvControl.Nodes[i].Collapse();
                }
            }
            /// <summary>
            /// 选中节点上移
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnMoveUp_Click(object sender, EventArgs e) {
                if(tvControl.SelectedNode != null) {
                    // Level 0 nodes live in tvControl.Nodes, and deeper nodes move only among
                    // their siblings, so a child never leaves its category.
                    TreeNodeCollection parent = tvControl.SelectedNode.Level == 0 ? tvControl.Nodes : tvControl.SelectedNode.Parent.Nodes;
                    int index = parent.IndexOf(tvControl.SelectedNode);
                    // A node at index 0 is already first, so nothing moves.
                    if(index > 0) {
                        TreeNode selectedNode = parent[index];
                        parent.Remove(selectedNode);
                        // Removing and reinserting one slot earlier swaps the node with its
                        // previous sibling: a node at index 2 ends up at index 1.
                        parent.Insert(index - 1, selectedNode);
                        // The moved node is selected again, so the grid and buttons keep pointing
                        // at it.
                        tvControl.SelectedNode = selectedNode;
                    }
                }
            }
            /// <summary>
            /// 选中节点下移
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnMoveDown_Click(object sender, EventArgs e) {
                if(this.tvControl.SelectedNode != null) {
                    TreeNodeCollection parent = this.tvControl.SelectedNode.Level == 0 ? this.tvControl.Nodes : this.tvControl.SelectedNode.Parent.Nodes;
                    int index = parent.IndexOf(this.tvControl.SelectedNode);
                    // The last sibling (index Count - 1) cannot move further down.
                    if(index < parent.Count - 1) {
                        TreeNode selectedNode = parent[index];
                        parent.Remove(selectedNode);
                        // Reinserting one slot later swaps the node with its next sibling: in a
                        // list of four nodes, index 1 becomes index 2.
                        parent.Insert(index + 1, selectedNode);
                        this.tvControl.SelectedNode = selectedNode;
                    }
                }
            }
            /// <summary>
            /// 删除选中节点
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnDelete_click(object sender, EventArgs e) {
                if(this.tvControl.SelectedNode != null) {
                    TreeNodeCollection parent = this.tvControl.SelectedNode.Level == 0 ? this.tvControl.Nodes : this.tvControl.SelectedNode.Parent.Nodes;
                    // Removing a category's tree node also removes its child tree nodes, so none
                    // of them reach Items on OK.
                    parent.Remove(this.tvControl.SelectedNode);
                }
                // After a removal the tree may select another node on its own; only when nothing
                // is selected are the grid and the add-child button reset.
                if(tvControl.SelectedNode==null) {
                    pgControl.SelectedObject = null;
                    btnAddChildContent.Enabled = false;
                }
            }
            /// <summary>
            /// 确定编辑节点
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void BtnOk_Click(object sender, EventArgs e) {
                // One slot for each root tree node, so the tree order becomes the collection
                // order.
                object[] objs = new object[tvControl.Nodes.Count];
                for(int i = 0; i < tvControl.Nodes.Count; i++) {
                    // Root Tags are used as they are, and child Tags are appended to their root's
                    // Childrens in tree order.
                    objs[i] = (SingleAccordionNode)tvControl.Nodes[i].Tag;
                    for(int j = 0; j < tvControl.Nodes[i].Nodes.Count; j++) {
                        // Any root that has child tree nodes is treated as a category, which
                        // matches the form's rule that only categories receive children.
                        var node = (SingleAccordionContentNode)tvControl.Nodes[i].Nodes[j].Tag;
                        ((SingleAccordionCategoryNode)objs[i]).Childrens.Add(node);
                    }
                }
                // Assigning Items writes the array back through the editor's SetItems.
                this.Items = objs;
                // The tree is emptied, not disposed: the editor shows this same form again.
                this.tvControl.Nodes.Clear();
            }
            /// <summary>
            /// Minimal ISite that lets the PropertyGrid ask the editor context for services. It
            /// reports no container, no name and DesignMode false.
            /// </summary>
            private class PropertyGridSite : ISite, IServiceProvider {
                /// <summary>
                /// 服务提供器
                /// </summary>
                private IServiceProvider sp;
                /// <summary>
                /// 判断是不是在获取服务
                /// </summary>
                private bool inGetService;
                /// <summary>
                /// 组件
                /// </summary>
                private IComponent comp;

                public IComponent Component {
                    get {
                        return this.comp;
                    }
                }

                public IContainer Container {
                    get {
                        return null;
                    }
                }

                public bool DesignMode {
                    get {
                        return false;
                    }
                }

                public string Name {
                    get {
                        return null;
                    }
                    // Assigned names are discarded, and Name always reads null.
                    set {
                    }
                }

                public PropertyGridSite(IServiceProvider sp, IComponent comp) {
                    this.sp = sp;
                    this.comp = comp;
                }
                public object GetService(Type t) {
                    object o;
                    // inGetService blocks re-entry: if the provider asks this site for a service
                    // while it is answering, the nested call returns null instead of recursing.
                    if(!this.inGetService && this.sp != null) {
                        try {
                            this.inGetService = true;
                            o = this.sp.GetService(t);
                        }
                        finally {
                            // The flag is reset in finally, so an exception from the provider does
                            // not block later calls.
                            this.inGetService = false;
                        }
                        return o;
                    }
                    return null;
                }
            }
        }
    }
}
