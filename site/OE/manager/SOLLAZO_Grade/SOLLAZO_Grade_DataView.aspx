<%@ Page Language="C#" AutoEventWireup="true" Inherits="OE_manager_SOLLAZO_Grade_SOLLAZO_Grade_DataView" %>
