/*
 * Drawing contract for the piping diagram: four methods place a BlockNode of one kind at a start
 * point, reDraw rebuilds from a two-dimensional BlockNode table, and the other members report
 * pipes, lengths, coolant and controllers as string-keyed dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using WindowsApplication1.util;

namespace fennoVex.drawPicture {
    public interface drawPicture {
        void drawOutdoorBlock(BlockNode bNode, Point start);
        void drawIndoorBlock(BlockNode bNode, Point start);
        void drawBranchBlock(BlockNode bNode, Point start);
        void drawModelBlock(BlockNode bNode, Point start);
        /// <summary>
        /// Returns a Bitmap for an indoor model string instead of drawing onto the diagram.
        /// </summary>
        Bitmap getIndoorPicture(String model);
        void reDraw(BlockNode[,] newBlockNodeTable, bool verify);               //画图
        Dictionary<string, int> getBranchPipeDict();                           //获得主管配管
        bool isThisFormVerified();                                             //判断是否通过验证
        double getTotalCoolantSupplement();                                    //获得系统总的补充量
        Dictionary<string, Dictionary<string, double>> getPipeDict();          //获得配管配比，如 “Y-540-540”：[“10000-9000”:3,“2000-1500”:2]
        void menuCmd(Init.PictureType picType, int step);                      //各种菜单指令
        Dictionary<string, double> GetLengthInfo();
        Dictionary<string, double> GetCoolanInfo();
        Dictionary<string, int> GetTransmissionControllerInfo();
        Dictionary<string, int> GetTransmissionTeleControllerInfo();
        /// <summary>
        /// This and the outdoor variant each map a model string to an integer.
        /// </summary>
        Dictionary<string, int> GetIndoorModelToTypeDict();
        Dictionary<string, int> GetOutdoorModelToTypeDict();
    }
}
